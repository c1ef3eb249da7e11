/*
 * Implements IEmcOrders for the PVM1530 charger USB board. It reads a MeasurementsContainer from
 * the wrapped serial controller and turns it into flag and measurement rows in one
 * EmcMeasureResults kept for the object's life. GetFunctionTypes must run before StartMeasure,
 * because it creates the _EmcTests list that StartMeasure indexes. Every test entry has a null
 * event list, so StartMeasure currently only clears results. Each GetMeasures call appends rows,
 * and ResetMeasureResults or StartMeasure empties them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.ChargerUsbBoard
{
    public class PVM1530ChargerUsbBoardEmcController : IEmcOrders
    {
        private readonly PVM1530ChargerUsbBoardSerialController<PVM1530ChargerUsbBoardSerialPortCommunication<PVM1530ChargerUsbBoardFrameBuilder>, PVM1530ChargerUsbBoardFrameBuilder> _PVM1530ChargeUsbController;
        private readonly EmcMeasureResults _MeasuresResults;

        /// <summary>
        /// This list is null until GetFunctionTypes runs and is rebuilt on each call. Each test's
        /// position is the indexOfFunction that StartMeasure expects.
        /// </summary>
        private List<Tuple<List<EventContainer>, string>> _EmcTests;

        public PVM1530ChargerUsbBoardEmcController(PVM1530ChargerUsbBoardSerialController<PVM1530ChargerUsbBoardSerialPortCommunication<PVM1530ChargerUsbBoardFrameBuilder>, PVM1530ChargerUsbBoardFrameBuilder> PVM1530ChargeUsbController)
        {
            _PVM1530ChargeUsbController = PVM1530ChargeUsbController;
            _MeasuresResults = new EmcMeasureResults();
        }
        #region IEmcOrders
        public List<string> GetFunctionTypes()
        {
            _EmcTests = new List<Tuple<List<EventContainer>, string>>
            {
                new Tuple<List<EventContainer>, string>(null, "RISO 500 V"),
                new Tuple<List<EventContainer>, string>(null, "RCONT +"),
                new Tuple<List<EventContainer>, string>(null, "PRE RISO PV"),

                new Tuple<List<EventContainer>, string>(null, "EMC PV 4%"),
                new Tuple<List<EventContainer>, string>(null, "EMC PV 10%"),

                new Tuple<List<EventContainer>, string>(null, "EMC ISC I_PV_0"),
                new Tuple<List<EventContainer>, string>(null, "EMC ISC I_PV_1"),
            };
            return _EmcTests.Select(x => x.Item2).ToList();
        }

        public EmcMeasureResults GetMeasures()
        {
            // All values come from this one container, read once per call.
            MeasurementsContainer measure = _PVM1530ChargeUsbController.GetMeasurmentsContainer();

            //digital inputs || значения входных цифровых сигналов
            var powerKey = measure.GetValue<byte>(IdValueEnum.ID_VALUE_UINT8_STATE_KEY_POWER) > 0;
            // A nonzero power-key state sends ResetKeyEventContainer(0) to the controller straight
            // away. The flag is still recorded as true.
            if (powerKey)
                _PVM1530ChargeUsbController.SetEvent(new ResetKeyEventContainer(0));
            // The names and flags are parallel lists, so index i of dicsFlags describes index i of
            // measFlags.
            List<bool> measFlags = new List<bool>();
            List<string> dicsFlags = new List<string>();
            dicsFlags.Add("Power key");
            measFlags.Add(powerKey);
            dicsFlags.Add("Charging status");
            measFlags.Add(measure.GetValue<byte>(IdValueEnum.ID_VALUE_UINT8_CHARGING_STATUS) != 0);

            _MeasuresResults.AddFlags(measFlags, dicsFlags);

            // || значения измеренных месурментов
            List<double> res = new List<double>();
            // res, valStr and descr are parallel lists: a value, its formatted text and its
            // description share one index.
            List<string> valStr = new List<string>();
            List<string> descr = new List<string>();

            float val = measure.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_U_BAT_UBAT); // UBAT

            res.Add(val);
            // Infinite readings are shown with plain ToString. Finite ones are formatted with 4
            // and Volt, reading the container a second time for the formatted value.
            valStr.Add(float.IsInfinity(val) ? val.ToString() :
                UnitsConverter.CreateCompleteValueFormat(measure.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_U_BAT_UBAT),
                    4, false, Units.Volt));
            descr.Add("U_BAT_UBAT");

            val = measure.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_U_BAT_BATTMON); // BATTMON

            res.Add(val);
            valStr.Add(float.IsInfinity(val) ? val.ToString() :
                UnitsConverter.CreateCompleteValueFormat(measure.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_U_BAT_BATTMON),
                    4, false, Units.Volt));
            descr.Add("U_BAT_BATTMON");

            // The signed byte is widened to float. It can never be infinite, so no infinity check
            // is needed.
            val = measure.GetValue<sbyte>(IdValueEnum.ID_VALUE_INT8_PERCENTAGE_STATE_OF_CHARGE);

            res.Add(val);
            valStr.Add(UnitsConverter.CreateCompleteValueFormat(
                measure.GetValue<sbyte>(IdValueEnum.ID_VALUE_INT8_PERCENTAGE_STATE_OF_CHARGE), 4, false, Units.Percent));
            descr.Add("PERCENTAGE_STATE_OF_CHARGE");

            val = measure.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_T_INSIDE_DEVICE);

            res.Add(val);
            valStr.Add(float.IsInfinity(val) ? val.ToString() :
                UnitsConverter.CreateCompleteValueFormat(measure.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_T_INSIDE_DEVICE),
                    4, false, Units.Celsius));
            // This description is the enum member's name, while the rows above use literal text.
            descr.Add(IdValueEnum.ID_VALUE_FLOAT_T_INSIDE_DEVICE.ToString());

            // Every row from this call is stamped with the same local DateTime.Now.
            _MeasuresResults.AddResult(res, valStr, descr, DateTime.Now);
            return _MeasuresResults;
        }

        public string GetMeterIdentification()
        {
            var devIdentification = _PVM1530ChargeUsbController.ObtainDeviceDiscoveryParameters();
            // For example, DeviceName "X" and SoftwareVersion "1.0" give "X-1.0".
            return devIdentification.DeviceName + '-' + devIdentification.SoftwareVersion;
        }

        public void ResetMeasureResults()
        {
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();
        }

        public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
        {
            // indexOfFunction indexes the accumulated measurement rows, not _EmcTests, so a row at
            // that index must already exist.
            _MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
            _MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
        }

        public void StartMeasure(int indexOfFunction)
        {
            // Results are cleared before any events are sent. A null event list sends nothing.
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();
            if (_EmcTests[indexOfFunction].Item1 != null)
                foreach (var eventContainer in _EmcTests[indexOfFunction].Item1)
                {
                    _PVM1530ChargeUsbController.SetEvent(eventContainer);
                }
        }

        /// <summary>
        /// Empty, because no measurement runs in the background that would need stopping.
        /// </summary>
        public void StopMeasure()
        {
        }

        #endregion

    }
}
