/*
 * Serves EMC test orders for the charger USB board through the serial controller it wraps.
 * GetFunctionTypes builds the list of selectable tests, and the list index of each test is the
 * indexOfFunction that StartMeasure takes, so GetFunctionTypes must run before StartMeasure. Each
 * GetMeasures call reads the board's measurement container, appends one set of flags and one row
 * of readings to a shared EmcMeasureResults, and returns that same object. StartMeasure and
 * ResetMeasureResults empty that shared object, and SetLimit edits rows already stored in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard
{
    /// <summary>
    /// Class contains EMC functionality for EVSE100.
    /// </summary>
    public class EVSE100ChargerUsbBoardEmcController : IEmcOrders
    {
        /// <summary>
        /// Each tuple pairs the event containers to send when a test starts (null means none) with
        /// the test's display text. It stays null until GetFunctionTypes assigns it.
        /// </summary>
        private List<Tuple<List<EventContainer>?, string>>? _EmcTests;
        private readonly EVSE100ChargerUsbBoardSerialController<EVSE100ChargerUsbBoardSerialPortCommunication<EVSE100ChargerUsbBoardFrameBuilder>, EVSE100ChargerUsbBoardFrameBuilder> _EVSE100ChargeUsbController;
        /// <summary>
        /// The results accumulate over repeated GetMeasures calls until ResetMeasureResults or
        /// StartMeasure clears them.
        /// </summary>
        private readonly EmcMeasureResults _MeasuresResults;

        /// <summary>
        /// Initializes a new instance of the <see cref="EVSE100ChargerUsbBoardEmcController"/> class.
        /// </summary>
        /// <param name="EVSE100ChargeUsbController">EVSE charge usb controller.</param>
        public EVSE100ChargerUsbBoardEmcController(EVSE100ChargerUsbBoardSerialController<EVSE100ChargerUsbBoardSerialPortCommunication<EVSE100ChargerUsbBoardFrameBuilder>, EVSE100ChargerUsbBoardFrameBuilder> EVSE100ChargeUsbController)
        {
            _EVSE100ChargeUsbController = EVSE100ChargeUsbController;
            _MeasuresResults = new EmcMeasureResults();
        }
        public List<string> GetFunctionTypes()
        {
            // The list is rebuilt on every call. Every entry carries a null event list, so
            // StartMeasure sends nothing to the board for any of them.
            _EmcTests = [
                new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.ZloopL1N, MeasureType.ZLoopEvse)),
                    new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.ZloopL1Pe, MeasureType.ZLoopEvse)),
                    new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.ZloopL1PeRcd, MeasureType.ZLoopEvse)),
                    new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.RcontL1N, MeasureType.RContEvse)),
                    new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.RisoPairL1Space|MeasureFlagsType.RisoPairSpacePe|MeasureFlagsType.Riso100V, MeasureType.RisoEvse)),
                    new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.RisoPairL1Space|MeasureFlagsType.RisoPairSpacePe|MeasureFlagsType.Riso1000V, MeasureType.RisoEvse)),
                    new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.RisoPairL1Space|MeasureFlagsType.RisoPairSpaceN|MeasureFlagsType.Riso500V, MeasureType.RisoEvse)),
                    new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.RisoPairL1Space|MeasureFlagsType.RisoPairSpaceN|MeasureFlagsType.Riso1000V, MeasureType.RisoEvse)),
                    new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.RcdL1_V2|MeasureFlagsType.Rcd100mA_V2|MeasureFlagsType.RcdTAMul1_V2, MeasureType.RcdTa)),
                    new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.RcdL1_V2|MeasureFlagsType.Rcd100mA_V2, MeasureType.RcdRe)),
                    new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.ReUn25V|MeasureFlagsType.Re3P, MeasureType.ReEvse)),
                    new(null, MeasureFlagsType.MeasureTypeText(MeasureFlagsType.ReUn50V|MeasureFlagsType.Re3P, MeasureType.ReEvse)),
                    new(null, MeasureFlagsType.MeasureTypeText(0, MeasureType.DiagnosticEvse))
                ];
            // The names come back in list order, which matches the indices StartMeasure expects.
            return _EmcTests.Select(x => x.Item2).ToList();
        }
        public EmcMeasureResults GetMeasures()
        {
            var container = _EVSE100ChargeUsbController.GetMeasurmentsContainer();
            // Any nonzero press count counts as pressed.
            var powerButtonPressed = container.GetValue<byte>(IdValueEnum.POWER_KEY_PRESS_NUM) > 0;
            if (powerButtonPressed)
            {
                // After a press is seen, a ResetKeyEventContainer(0) is sent to the board. The
                // flag added below still reflects the count read in this call.
                _EVSE100ChargeUsbController.SetEvent(new ResetKeyEventContainer(0));
            }
            // flagsList and namesList are parallel lists: the entry at each index in one matches
            // the entry at the same index in the other.
            List<bool> flagsList = [];
            List<string> namesList = [];
            namesList.Add("Power key");
            flagsList.Add(powerButtonPressed);
            namesList.Add("Charging status");
            // Any nonzero charging status code is recorded as true.
            flagsList.Add(container.GetValue<byte>(IdValueEnum.BATT_CHRG_SMS_CHARGING_STATUS) != 0);
            _MeasuresResults.AddFlags(flagsList, namesList);

            //measures
            List<double> measures = [];
            // measures, texts and unitsList are parallel lists: raw value, formatted text and
            // label for each reading.
            List<string> texts = [];
            List<string> unitsList = [];
            measures.Add(container.GetValue<float>(IdValueEnum.BATTERY_VOLTAGE));
            // An infinite reading skips UnitsConverter and uses float.ToString; a finite one is
            // formatted in volts with the precision argument 4.
            texts.Add(float.IsInfinity(container.GetValue<float>(IdValueEnum.BATTERY_VOLTAGE))? 
                container.GetValue<float>(IdValueEnum.BATTERY_VOLTAGE).ToString() :
                UnitsConverter.CreateCompleteValueFormat(container.GetValue<float>(IdValueEnum.BATTERY_VOLTAGE), 4, false, Utilities.Units.Volt));
            unitsList.Add("U_BAT_UBAT");
            measures.Add(container.GetValue<float>(IdValueEnum.BATTERY_VOLTAGE_V));
            texts.Add(float.IsInfinity(container.GetValue<float>(IdValueEnum.BATTERY_VOLTAGE_V)) ? 
                container.GetValue<float>(IdValueEnum.BATTERY_VOLTAGE_V).ToString() :
                UnitsConverter.CreateCompleteValueFormat(container.GetValue<float>(IdValueEnum.BATTERY_VOLTAGE_V), 4, false, Utilities.Units.Volt));
            unitsList.Add($"U_BAT_BATTMON");
            // The battery state is a signed byte, so unlike the float readings it needs no
            // infinity check before being formatted as a percentage.
            measures.Add(container.GetValue<sbyte>(IdValueEnum.BATTERY_STATE_VALUE));
            texts.Add(UnitsConverter.CreateCompleteValueFormat(container.GetValue<sbyte>(IdValueEnum.BATTERY_STATE_VALUE), 4, false, Utilities.Units.Percent));
            unitsList.Add("PERCENTAGE_STATE_OF_CHARGE");
            measures.Add(container.GetValue<float>(IdValueEnum.TEMPERATURE));
            texts.Add(float.IsInfinity(container.GetValue<float>(IdValueEnum.TEMPERATURE)) ?
                container.GetValue<float>(IdValueEnum.TEMPERATURE).ToString() :
                UnitsConverter.CreateCompleteValueFormat(container.GetValue<float>(IdValueEnum.TEMPERATURE), 4, false, Utilities.Units.Celsius));
            // The label for temperature is the enum member's own name.
            unitsList.Add(IdValueEnum.TEMPERATURE.ToString());
            // Each call adds one row stamped with local time, so repeated calls grow the shared
            // result.
            _MeasuresResults.AddResult(measures, texts, unitsList, DateTime.Now);
            return _MeasuresResults;
        }
        public string GetMeterIdentification()
        {
            var info = (_EVSE100ChargeUsbController.ObtainDeviceDiscoveryParameters());
            // For example, DeviceName "X" and SoftwareVersion "1.0" give "X-1.0".
            return info.DeviceName + "-" + info.SoftwareVersion;
        }
        public void ResetMeasureResults()
        {
            // Both the measurement rows and the flags are emptied, while the test list is kept.
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();
        }
        public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
        {
            // Here indexOfFunction indexes the stored measurement rows, not the test list. It must
            // be below Measures.Count, so results must already exist.
            _MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
            _MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
        }
        public void StartMeasure(int indexOfFunction)
        {
            // Earlier results are dropped before a new test starts.
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();
            // The null-forgiving access requires that GetFunctionTypes has already run.
            if (_EmcTests![indexOfFunction].Item1 is not null)
            {
                foreach (var container in _EmcTests[indexOfFunction].Item1!)
                {
                    _EVSE100ChargeUsbController.SetEvent(container);
                }
            }
        }
        public void StopMeasure()
        {
        }
    }
}
