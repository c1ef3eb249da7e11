/*
 * Adapts the charger/USB board's serial controller to IEmcOrders. GetFunctionTypes builds the
 * offered test names and fills _EmcTests in the same order. StartMeasure clears the shared results
 * and sends the chosen entry's events. GetMeasures reads one measurement container and turns two
 * status bytes into flags and four readings into a result row. GetFunctionTypes must run before
 * StartMeasure, because only it fills _EmcTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.ChargerUsbBoard;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;

// Inside the namespace, so that Enums names the PAT-86 enums rather than the Families.PAT.Enums namespace.
using Enums = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public class PAT9XRChargerUsbBoardEmcController : IEmcOrders
{
    private readonly
        PAT9XRChargerUsbBoardSerialController<PAT9XRChargerUsbBoardSerialPortCommunication<PAT9XRChargerUsbBoardFrameBuilder>,
            PAT9XRChargerUsbBoardFrameBuilder> _PAT9XRChargeUsbController;
    
    /// <summary>
    /// Pairs an optional list of events to send at test start with the name offered to the caller.
    /// The list index is the function index that StartMeasure takes. Every entry built in
    /// GetFunctionTypes has a null event list.
    /// </summary>
    private List<Tuple<List<EventContainer>? , string>> _EmcTests;
    
    /// <summary>
    /// One results object lasts for the controller's lifetime. GetMeasures appends to it and
    /// returns the same instance, so its contents persist until ResetMeasureResults or StartMeasure
    /// clear them.
    /// </summary>
    private readonly EmcMeasureResults _MeasuresResults;

    public PAT9XRChargerUsbBoardEmcController(
        PAT9XRChargerUsbBoardSerialController<PAT9XRChargerUsbBoardSerialPortCommunication<PAT9XRChargerUsbBoardFrameBuilder>
            , PAT9XRChargerUsbBoardFrameBuilder> PAT9XRChargeUsbController)
    {
        this._PAT9XRChargeUsbController = PAT9XRChargeUsbController;
        this._MeasuresResults = new EmcMeasureResults();
    }

    public List<string> GetFunctionTypes()
    {
        // The list is rebuilt on every call, which keeps the returned names aligned with the
        // indexes StartMeasure uses. Each name comes from MeasureTypeText for a flag combination
        // and a PAT-86 measure type.
        this._EmcTests = new()
        {
            new (null,MeasureFlagsType.MeasureTypeText(MeasureFlagsType.ZloopL1N, Enums.MeasureType.ZLoopEvse)),
            new (null,MeasureFlagsType.MeasureTypeText(MeasureFlagsType.ZloopL1Pe, Enums.MeasureType.ZLoopEvse)),
            new (null,MeasureFlagsType.MeasureTypeText(MeasureFlagsType.ZloopL1PeRcd, Enums.MeasureType.ZLoopEvse)),

            new (null,MeasureFlagsType.MeasureTypeText(MeasureFlagsType.RcontL1N, Enums.MeasureType.RContEvse)),

            new (null,MeasureFlagsType.MeasureTypeText(MeasureFlagsType.RisoPairL1Space|MeasureFlagsType.RisoPairSpacePe|MeasureFlagsType.Riso100V, Enums.MeasureType.RisoEvse)),
            new (null,MeasureFlagsType.MeasureTypeText(MeasureFlagsType.RisoPairL1Space|MeasureFlagsType.RisoPairSpacePe|MeasureFlagsType.Riso1000V, Enums.MeasureType.RisoEvse)),

            new (null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.RcdL1_V2 | MeasureFlagsType.Rcd100mA_V2, Enums.MeasureType.RcdRe)),
            
            new (null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.ReUn25V | MeasureFlagsType.Re3P, Enums.MeasureType.ReEvse)),
            new (null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.ReUn50V | MeasureFlagsType.Re3P, Enums.MeasureType.ReEvse)),
        };

        return this._EmcTests.Select((x) => x.Item2).ToList();
    }

    public EmcMeasureResults GetMeasures()
    {
        var measurements = this._PAT9XRChargeUsbController.GetMeasurmentsContainer();

        // Any nonzero key byte counts as pressed. A press also makes this read send a
        // ResetKeyEventContainer to the board.
        var btnKey = measurements.GetValue<byte>(IdValueEnum.TEST_SW_BTN_KEY) > 0;
        if (btnKey)
            this._PAT9XRChargeUsbController.SetEvent(new ResetKeyEventContainer());
        
        var flags = new List<bool>();
        var flagsText = new List<string>();

        flagsText.Add("Power key");
        flags.Add(btnKey);

        flagsText.Add("Charging status");
        flags.Add(measurements.GetValue<byte>(IdValueEnum.TEST_CHARGING_STATUS) != 0);

        // Flag states and names are added at matching positions: Power key first, then Charging
        // status, which is true for any nonzero status byte.
        this._MeasuresResults.AddFlags(flags, flagsText);

        var measure = new List<double>();
        var text = new List<string>();
        var name = new List<string>();

        // This variable is reused for all four readings. The state of charge arrives as an sbyte
        // and is widened to float, so -1 is stored as -1.0.
        float value;

        value = measurements.GetValue<float>(IdValueEnum.U_BAT_UBAT);
        measure.Add(value);
        // An infinite value skips the unit formatter and is shown with float's own ToString text.
        // A finite value is formatted by UnitsConverter with its unit.
        text.Add(float.IsInfinity(value) ? value.ToString() 
            : UnitsConverter.CreateCompleteValueFormat(measurements.GetValue<float>(IdValueEnum.U_BAT_UBAT), 4, false, Units.Volt));
        name.Add(nameof(IdValueEnum.U_BAT_UBAT));
        
        value = measurements.GetValue<float>(IdValueEnum.U_BAT_BATTMON);
        measure.Add(value);
        text.Add(float.IsInfinity(value) ? value.ToString() 
            : UnitsConverter.CreateCompleteValueFormat(measurements.GetValue<float>(IdValueEnum.U_BAT_BATTMON), 4, false, Units.Volt));
        name.Add(nameof(IdValueEnum.U_BAT_BATTMON));
        
        value = measurements.GetValue<sbyte>(IdValueEnum.PERCENTAGE_STATE_OF_CHARGE);
        measure.Add(value);
        text.Add(UnitsConverter.CreateCompleteValueFormat(measurements.GetValue<sbyte>(IdValueEnum.PERCENTAGE_STATE_OF_CHARGE), 4, false, Units.Percent));
        name.Add(nameof(IdValueEnum.PERCENTAGE_STATE_OF_CHARGE));
        
        value = measurements.GetValue<float>(IdValueEnum.TEMPERATURA);
        measure.Add(value);
        text.Add(float.IsInfinity(value) ? value.ToString() 
            : UnitsConverter.CreateCompleteValueFormat(measurements.GetValue<float>(IdValueEnum.TEMPERATURA), 4, false, Units.Celsius));
        name.Add(IdValueEnum.TEMPERATURA.ToString());
        
        // The three lists stay index-aligned, so U_BAT_UBAT sits at position 0 and TEMPERATURA at
        // position 3 of the lists passed in.
        this._MeasuresResults.AddResult(measure, text, name, DateTime.Now);
        
        return this._MeasuresResults;
    }

    public string GetMeterIdentification()
    {
        var deviceDiscoveryResult = this._PAT9XRChargeUsbController.ObtainDeviceDiscoveryParameters();
        return $"{deviceDiscoveryResult.DeviceName}-{deviceDiscoveryResult.SoftwareVersion}";
    }

    public void ResetMeasureResults()
    {
        this._MeasuresResults.Measures.Clear();
        this._MeasuresResults.Flags.Clear();
    }

    /// <summary>
    /// This only works for entries GetMeasures has already added. An index past the end throws from
    /// list indexing.
    /// </summary>
    public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
    {
        this._MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
        this._MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
    }

    /// <summary>
    /// Old values are cleared so they don't mix with the new test. Events are sent in list order,
    /// and a null list sends nothing.
    /// </summary>
    public void StartMeasure(int indexOfFunction)
    {
        this._MeasuresResults.Measures.Clear();
        this._MeasuresResults.Flags.Clear();

        if (this._EmcTests[indexOfFunction].Item1 != null)
        {
            foreach (var eventData in this._EmcTests[indexOfFunction].Item1)
            {
                    this._PAT9XRChargeUsbController.SetEvent(eventData);
            }
        }
    }

    public void StopMeasure() { }
}
