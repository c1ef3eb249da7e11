/*
 * Exposes the PAT98 charger USB board to EMC testing through IEmcOrders: a fixed list of function
 * names, measurement snapshots, a meter identification string, and start and stop of a chosen
 * function. GetFunctionTypes must run before StartMeasure, since it builds the _EmcTests list that
 * StartMeasure indexes. Results accumulate in one EmcMeasureResults instance. GetMeasures appends
 * to it and returns it, and ResetMeasureResults and StartMeasure empty it.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.ChargerUsbBoard;
using Telbetor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98
{
    /// <summary>
    /// Charger Usb Board EMC controller
    /// </summary>
    public class PAT98ChargerUsbBoardEmcController : IEmcOrders
    {
        /// <summary>
        /// Every board access in this class goes through this controller: reading measurements,
        /// sending events and device discovery.
        /// </summary>
        private readonly PAT98ChargerUsbBoardSerialController<PAT98ChargerUsbBoardSerialPortCommunication<PAT98ChargerUsbBoardFrameBuilder>, PAT98ChargerUsbBoardFrameBuilder> _PAT98ChargeUsbController;
        private readonly EmcMeasureResults _MeasuresResults;
        /// <summary>
        /// Pairs each function's event containers, sent on start, with its display name; the list
        /// index is the function index used by StartMeasure.
        /// </summary>
        private List<Tuple<List<EventContainer>, string>> _EmcTests;

        /// <summary>
        /// Initializes a new instance of the <see cref="PAT98ChargerUsbBoardEmcController" /> class.
        /// </summary>
        /// <param name="PAT98ChargeUsbController">The PAT98 charge usb controller.</param>
        public PAT98ChargerUsbBoardEmcController(PAT98ChargerUsbBoardSerialController<PAT98ChargerUsbBoardSerialPortCommunication<PAT98ChargerUsbBoardFrameBuilder>, PAT98ChargerUsbBoardFrameBuilder> PAT98ChargeUsbController)
        {
            _PAT98ChargeUsbController = PAT98ChargeUsbController;
            // The results object is created once and reused for the lifetime of the controller.
            _MeasuresResults = new EmcMeasureResults();
        }

        /// <summary>
        /// Gets the function types.
        /// </summary>
        public List<string> GetFunctionTypes()
        {
            // Rebuilt on every call, so the returned names and the indexes StartMeasure uses come
            // from the same list; each entry here has a null event list.
            _EmcTests =
                new List<Tuple<List<EventContainer>, string>>()
                {
                    new Tuple<List<EventContainer>, string>(null,  MeasureFlagsType.MeasureTypeText( (ulong)MeasureFlagsType.ZloopL1N, MeasureType.ZLoopEvse)),
                    new Tuple<List<EventContainer>, string>(null,  MeasureFlagsType.MeasureTypeText( (ulong)MeasureFlagsType.ZloopL1Pe, MeasureType.ZLoopEvse)),
                    new Tuple<List<EventContainer>, string>(null,  MeasureFlagsType.MeasureTypeText( (ulong)MeasureFlagsType.ZloopL1PeRcd, MeasureType.ZLoopEvse)),
                    new Tuple<List<EventContainer>, string>(null,  MeasureFlagsType.MeasureTypeText( (ulong)MeasureFlagsType.RcontL1N, MeasureType.RContEvse)),
                    new Tuple<List<EventContainer>, string>(null,  MeasureFlagsType.MeasureTypeText( (ulong)(MeasureFlagsType.RisoPairL1Space|MeasureFlagsType.RisoPairSpacePe|MeasureFlagsType.Riso100V), MeasureType.RisoEvse)),
                    new Tuple<List<EventContainer>, string>(null,  MeasureFlagsType.MeasureTypeText( (ulong)(MeasureFlagsType.RisoPairL1Space|MeasureFlagsType.RisoPairSpacePe|MeasureFlagsType.Riso1000V), MeasureType.RisoEvse)),
                    new Tuple<List<EventContainer>, string>(null,  MeasureFlagsType.MeasureTypeText( (ulong)(MeasureFlagsType.RcdL1_V2|MeasureFlagsType.Rcd100mA_V2), MeasureType.RcdRe)),
                    new Tuple<List<EventContainer>, string>(null,  MeasureFlagsType.MeasureTypeText( (ulong)(MeasureFlagsType.ReUn25V|MeasureFlagsType.Re3P), MeasureType.ReEvse)),
                    new Tuple<List<EventContainer>, string>(null,  MeasureFlagsType.MeasureTypeText( (ulong)(MeasureFlagsType.ReUn50V|MeasureFlagsType.Re3P), MeasureType.ReEvse))
                };
            // Only the names are returned, in list order, so name index i corresponds to
            // _EmcTests[i].
            return _EmcTests.Select(x => x.Item2).ToList();
        }

        /// <summary>
        /// Gets the measures.
        /// </summary>
        public EmcMeasureResults GetMeasures()
        {
            // Each call reads a fresh container from the board and adds one set of flags and one
            // result row to _MeasuresResults.
            MeasurementsContainer measurmentsContainer = _PAT98ChargeUsbController.GetMeasurmentsContainer();
            Boolean buttonKeyPressed = measurmentsContainer.GetValue<Byte>(IdValueEnum.BATT_CHRG_SMS_UI_PRESSED) > 0;
            if (buttonKeyPressed)
            {
                // A reported key press is followed by a reset-key event, sent after the value has
                // been read for this snapshot.
                _PAT98ChargeUsbController.SetEvent(new ResetKeyEventContainer());
            }

            List<bool> flags = new List<bool>();
            List<string> flagsNames = new List<string>();
            flagsNames.Add("Power key");
            flags.Add(buttonKeyPressed);
            flagsNames.Add("Charging status");
            // Charging status is true for any non-zero charger state.
            flags.Add(measurmentsContainer.GetValue<Byte>(IdValueEnum.BATT_CHRG_BATT_CHARGER_STATE)!=0);
            _MeasuresResults.AddFlags(flags, flagsNames);

            List<double> valuesMeasured = new List<double>();
            List<string> stringValuesMeasured = new List<string>();
            List<String> valuesMeasuredNames = new List<string>();
            // Each of the four values is added to valuesMeasured, stringValuesMeasured and
            // valuesMeasuredNames in the same order, so the three lists stay index-aligned.
            float value = measurmentsContainer.GetValue<Single>(IdValueEnum.BATT_CHRG_MEAS_UBAT);
            valuesMeasured.Add(value);
            // Infinite readings are shown with plain ToString instead of the unit formatter; other
            // values go through the formatter with the same arguments (4, false) as the other
            // rows.
            stringValuesMeasured.Add(Single.IsInfinity(value) ? value.ToString() : UnitsConverter.CreateCompleteValueFormat((double)measurmentsContainer.GetValue<Single>(IdValueEnum.BATT_CHRG_MEAS_UBAT), 4, false, Units.Volt));
            valuesMeasuredNames.Add("U_BAT_UBAT");
            value = measurmentsContainer.GetValue<Single>(IdValueEnum.BATT_CHRG_BATT_POWER);
            valuesMeasured.Add(value);
            stringValuesMeasured.Add(Single.IsInfinity(value) ? value.ToString() : UnitsConverter.CreateCompleteValueFormat((double)measurmentsContainer.GetValue<Single>(IdValueEnum.BATT_CHRG_BATT_POWER), 4, false, Units.Volt));
            valuesMeasuredNames.Add("U_BAT_BATTMON");

            value = measurmentsContainer.GetValue<SByte>(IdValueEnum.BATT_CHRG_BATTMON_BATTERY_STATE);
            valuesMeasured.Add(value);
            // The battery state is an integer reading, so no infinity check is needed before
            // formatting it as a percentage.
            stringValuesMeasured.Add(UnitsConverter.CreateCompleteValueFormat((double)measurmentsContainer.GetValue<SByte>(IdValueEnum.BATT_CHRG_BATTMON_BATTERY_STATE), 4, false, Units.Percent));
            valuesMeasuredNames.Add("PERCENTAGE_STATE_OF_CHARGE");

            value = measurmentsContainer.GetValue<Single>(IdValueEnum.BATT_CHRG_MEAS_TEMP);
            valuesMeasured.Add(value);
            stringValuesMeasured.Add(Single.IsInfinity(value) ? value.ToString() : UnitsConverter.CreateCompleteValueFormat((double)measurmentsContainer.GetValue<Single>(IdValueEnum.BATT_CHRG_MEAS_TEMP), 4, false, Units.Celsius));
            // This row is named by the enum member's own name rather than by a fixed label.
            valuesMeasuredNames.Add(IdValueEnum.BATT_CHRG_MEAS_TEMP.ToString());
            // All three lists and the current local time go to AddResult as one entry.
            _MeasuresResults.AddResult(valuesMeasured, stringValuesMeasured, valuesMeasuredNames, DateTime.Now);
            return _MeasuresResults;
        }

        /// <summary>
        /// Gets the meter identification.
        /// </summary>
        public string GetMeterIdentification()
        {
            DeviceDiscoveryResult device = _PAT98ChargeUsbController.ObtainDeviceDiscoveryParameters();
            // Name and version are joined by a hyphen; for example, name A and version B give A-B.
            return device.DeviceName + "-" + device.SoftwareVersion;
        }

        /// <summary>
        /// Resets the measure results.
        /// </summary>
        public void ResetMeasureResults()
        {
            // Empties both measures and flags but keeps the EmcMeasureResults instance, so a
            // reference returned earlier by GetMeasures sees the cleared lists.
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();
        }

        /// <summary>
        /// Sets the limit.
        /// </summary>
        /// <param name="indexOfFunction">The index of function.</param>
        /// <param name="limitDown">The limit down.</param>
        /// <param name="limitUp">The limit up.</param>
        public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
        {
            // indexOfFunction must be a valid index into the current Measures, which
            // ResetMeasureResults and StartMeasure empty.
            _MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
            _MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
        }

        /// <summary>
        /// Starts the measure.
        /// </summary>
        /// <param name="indexOfFunction">The index of function.</param>
        public void StartMeasure(int indexOfFunction)
        {
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();
            // For entries with a null event list, as GetFunctionTypes builds them, starting only
            // clears the results; otherwise each container is sent to the board in list order.
            if (_EmcTests[indexOfFunction].Item1 != null)
            {
                foreach (var eventContainer in _EmcTests[indexOfFunction].Item1)
                {
                    _PAT98ChargeUsbController.SetEvent(eventContainer);
                }
            }
        }

        /// <summary>
        /// Stops the measure.
        /// </summary>
        public void StopMeasure()
        {
        }
    }
}
