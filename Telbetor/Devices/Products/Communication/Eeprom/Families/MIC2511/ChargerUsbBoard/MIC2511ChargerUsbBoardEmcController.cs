/*
 * Connects the EMC manager's IEmcOrders calls to the charger USB board's serial controller.
 * GetFunctionTypes builds the test list, and the caller's function index refers to positions in
 * it, so it must run before StartMeasure. GetMeasures reads one measurement container and adds
 * three flags and seven readings to a shared results object. It also sends a key reset event when
 * the power key reads as pressed. StartMeasure sends the chosen test's relay events, and
 * StopMeasure sets both AutoIso relay masks to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

/// <summary>
/// MIC2511ChargerUsbBoard implementation for Emc manager.
/// </summary>
public class MIC2511ChargerUsbBoardEmcController : IEmcOrders
{
    private readonly MIC2511ChargerUsbBoardSerialController<MIC2511ChargerUsbBoardSerialPortCommunication<MIC2511ChargerUsbBoardFrameBuilder>, MIC2511ChargerUsbBoardFrameBuilder> _Mic2511ChargeUsbController;
    /// <summary>
    /// One results instance, returned by every GetMeasures call and emptied by ResetMeasureResults
    /// and StartMeasure.
    /// </summary>
    private readonly EmcMeasureResults _MeasuresResults;
    /// <summary>
    /// Each entry pairs the events sent when that test starts (null for none) with its display
    /// name. The position in the list is the function index.
    /// </summary>
    private List<Tuple<List<EventContainer>, string>> _EmcTests;

    public MIC2511ChargerUsbBoardEmcController(MIC2511ChargerUsbBoardSerialController<MIC2511ChargerUsbBoardSerialPortCommunication<MIC2511ChargerUsbBoardFrameBuilder>, MIC2511ChargerUsbBoardFrameBuilder> mic2511ChargeUsbController)
    {
        _Mic2511ChargeUsbController = mic2511ChargeUsbController;
        _MeasuresResults = new EmcMeasureResults();
    }

    public List<string> GetFunctionTypes()
    {
        // Only the AutoIso L1-N entry carries events, so starting any other test just clears the
        // results. Each call replaces the whole list.
        _EmcTests =
        [
            new (null, "RISO 50 V"),
            new (null, "RISO 100 V"),
            new (null, "RISO 250 V"),
            new (null, "RISO 500 V"),
            new (null, "RISO 1000 V"),
            new (null, "RISO 1500 V"),
            new (null, "RISO 2000 V"),
            new (null, "RISO 2500 V"),
            new (CreateRisoAutoIsoContainers(Autoiso2511SecondaryRelaysBitsNb.L1, Autoiso2511SecondaryRelaysBitsNb.N), "RISO 2500 V AUTOISO L1-N"),
            new (null, "RCONT +"),
            new (null, "RCONT -"),
            new (null, "RX"),
            new (null, "PRE RCONT"),
            new (null, "PRE MEASURE"),
        ];
        return _EmcTests.Select(x => x.Item2).ToList();
    }

    public EmcMeasureResults GetMeasures()
    {
        var measurmentsContainer = _Mic2511ChargeUsbController.GetMeasurmentsContainer();

        // A non-zero power key value counts as pressed. The ResetKeyEventContainer is sent on
        // every poll that sees this value.
        var isPowerKeyPresed = measurmentsContainer.GetValue<byte>(IdValueEnum.SwPowerKey) > 0;
        if (isPowerKeyPresed)
            _Mic2511ChargeUsbController.SetEvent(new ResetKeyEventContainer(0));
        // The flag values and descriptions are parallel lists, matched by index.
        var flagsValues = new List<bool>();
        var flagsDescriptions = new List<string>();
        flagsDescriptions.Add("Power key");  flagsValues.Add(isPowerKeyPresed);
        flagsDescriptions.Add("Charging status"); flagsValues.Add(measurmentsContainer.GetValue<byte>(IdValueEnum.ChargingCurrentTypeInDecas) != 0);
        flagsDescriptions.Add("AutoIso connected"); flagsValues.Add(measurmentsContainer.GetValue<byte>(IdValueEnum.IsAutoisoConnected) != 0);
        _MeasuresResults.AddFlags(flagsValues, flagsDescriptions);

        var measuresResults = new List<double>();
        var measuresStrings = new List<string>();
        var measuresUnitsString = new List<string>();

        // Each reading adds its number, its text and a label at the same index. An infinite float
        // is shown with ToString instead of being formatted with four digits and a unit.
        var dValue = measurmentsContainer.GetValue<float>(IdValueEnum.Ubat);
        measuresResults.Add(dValue);
        measuresStrings.Add(float.IsInfinity(dValue) ? dValue.ToString() : UnitsConverter.CreateCompleteValueFormat(measurmentsContainer.GetValue<float>(IdValueEnum.Ubat), 4, false, Units.Volt));
        measuresUnitsString.Add("U_BAT_UBAT");

        dValue = measurmentsContainer.GetValue<float>(IdValueEnum.BattmonVbat);
        measuresResults.Add(dValue);
        measuresStrings.Add(float.IsInfinity(dValue) ? dValue.ToString() : UnitsConverter.CreateCompleteValueFormat(measurmentsContainer.GetValue<float>(IdValueEnum.BattmonVbat), 4, false, Units.Volt));
        measuresUnitsString.Add("U_BAT_BATTMON");
        
        // The sbyte and byte readings are widened to double and skip the infinity check, because
        // integers cannot be infinite.
        dValue = measurmentsContainer.GetValue<sbyte>(IdValueEnum.BattmonStateOfCharge);
        measuresResults.Add(dValue);
        measuresStrings.Add(UnitsConverter.CreateCompleteValueFormat(measurmentsContainer.GetValue<sbyte>(IdValueEnum.BattmonStateOfCharge), 4, false, Units.Percent));
        measuresUnitsString.Add("PERCENTAGE_STATE_OF_CHARGE");

        dValue = measurmentsContainer.GetValue<byte>(IdValueEnum.UsbPdPdoVoltage);
        measuresResults.Add(dValue);
        measuresStrings.Add(UnitsConverter.CreateCompleteValueFormat(measurmentsContainer.GetValue<byte>(IdValueEnum.UsbPdPdoVoltage), 4, false, Units.Volt));
        measuresUnitsString.Add("USB_PD_PDO_VOLTAGE");

        dValue = measurmentsContainer.GetValue<byte>(IdValueEnum.UsbPdPdoLevel);
        measuresResults.Add(dValue);
        // The PDO level is formatted with an empty unit.
        measuresStrings.Add(UnitsConverter.CreateCompleteValueFormat(measurmentsContainer.GetValue<byte>(IdValueEnum.UsbPdPdoLevel), 4, false, string.Empty));
        measuresUnitsString.Add("USB_PD_PDO_LEVEL");

        dValue = measurmentsContainer.GetValue<float>(IdValueEnum.ChargeControllerTemperature);
        measuresResults.Add(dValue);
        measuresStrings.Add(float.IsInfinity(dValue) ? dValue.ToString() : UnitsConverter.CreateCompleteValueFormat(measurmentsContainer.GetValue<float>(IdValueEnum.ChargeControllerTemperature), 4, false, Units.Celsius));
        // The temperature labels use the enum member name instead of a fixed string.
        measuresUnitsString.Add(IdValueEnum.ChargeControllerTemperature.ToString());

        dValue = measurmentsContainer.GetValue<float>(IdValueEnum.SmbusTemperature);
        measuresResults.Add(dValue);
        measuresStrings.Add(float.IsInfinity(dValue) ? dValue.ToString() : UnitsConverter.CreateCompleteValueFormat(measurmentsContainer.GetValue<float>(IdValueEnum.SmbusTemperature), 4, false, Units.Celsius));
        measuresUnitsString.Add(IdValueEnum.SmbusTemperature.ToString());
        
        // Each reading set is stamped with local time.
        _MeasuresResults.AddResult(measuresResults, measuresStrings, measuresUnitsString, DateTime.Now);
        return _MeasuresResults;
    }

    public string GetMeterIdentification()
    {
        var devicediscoveryresult = _Mic2511ChargeUsbController.ObtainDeviceDiscoveryParameters();
        // The result has the form "name-version".
        return $"{devicediscoveryresult.DeviceName}-{devicediscoveryresult.SoftwareVersion}";
    }

    public void ResetMeasureResults()
    {
        _MeasuresResults.Measures.Clear();
        _MeasuresResults.Flags.Clear();
    }

    public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
    {
        // indexOfFunction selects an entry in the results' Measures collection, not in the test
        // list.
        _MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
        _MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
    }

    public void StartMeasure(int indexOfFunction)
    {
        // Previous results are cleared before the relay events are sent, in list order: positive
        // relays first, then negative.
        _MeasuresResults.Measures.Clear();
        _MeasuresResults.Flags.Clear();
        if (_EmcTests[indexOfFunction].Item1 != null)
        {
            foreach (var item in _EmcTests[indexOfFunction].Item1!)
            {
                _Mic2511ChargeUsbController.SetEvent(item);
            }
        }
    }

    public void StopMeasure()
    {
        var measuringContainers = CreateRisoAutoIsoResetContainers();
        foreach (var item in measuringContainers)
        {
            _Mic2511ChargeUsbController.SetEvent(item);
        }
    }

    /// <summary>
    /// Each enum value is used as a bit number to build a one-hot mask. For example, a value of 3
    /// gives 0x08. The cast to byte keeps only the low 8 bits, so bit numbers above 7 give 0.
    /// </summary>
    private static List<EventContainer> CreateRisoAutoIsoContainers(Autoiso2511SecondaryRelaysBitsNb isoPositive , Autoiso2511SecondaryRelaysBitsNb isoNegative)
    {
        var measureParam = new Tuple<int, int>(0x01 << (int) isoPositive, 0x01 << (int) isoNegative);

        return
        [
            new Autoiso2511SetIsoPositiveRelaysEventContainer((byte)measureParam.Item1),
            new Autoiso2511SetIsoNegativeRelaysEventContainer((byte)measureParam.Item2),
        ];
    }

    /// <summary>
    /// Both relay masks are set to zero.
    /// </summary>
    private static List<EventContainer> CreateRisoAutoIsoResetContainers()
    {
        return
        [
            new Autoiso2511SetIsoPositiveRelaysEventContainer(0),
            new Autoiso2511SetIsoNegativeRelaysEventContainer(0),
        ];
    }
}
