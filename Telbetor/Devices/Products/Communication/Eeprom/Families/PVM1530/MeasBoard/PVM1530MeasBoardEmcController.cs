/*
 * Adapts the measurement board's serial controller to IEmcOrders. GetFunctionTypes builds the list
 * of test start events and their display names. StartMeasure sends user mode, a key reset and the
 * chosen event, so GetFunctionTypes must have run first. Each GetMeasures call reads one
 * measurement container, resets on the device any stop key or flag bits it saw set, and appends
 * nine flags and nine measures to one shared result object. That object keeps growing until
 * ResetMeasureResults or StartMeasure clears it.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard
{
    public class PVM1530MeasBoardEmcController : IEmcOrders
    {
        private readonly PVM1530MeasBoardSerialController<PVM1530MeasBoardSerialPortCommunication<PVM1530MeasBoardFrameBuilder>, PVM1530MeasBoardFrameBuilder> _PVM1530MBController;
        /// <summary>
        /// Null until GetFunctionTypes runs; the position of each entry is the index StartMeasure
        /// expects.
        /// </summary>
        private List<Tuple<EventContainer, string>> _EmcTests;
        /// <summary>
        /// Accumulates across GetMeasures calls and is handed out by reference, so callers see
        /// later additions and clears.
        /// </summary>
        private readonly EmcMeasureResults _MeasuresResults;

        public PVM1530MeasBoardEmcController(PVM1530MeasBoardSerialController<PVM1530MeasBoardSerialPortCommunication<PVM1530MeasBoardFrameBuilder>, PVM1530MeasBoardFrameBuilder> PVM1530MBController)
        {
            _PVM1530MBController = PVM1530MBController;
            _MeasuresResults = new EmcMeasureResults();
        }

        public List<string> GetFunctionTypes()
        {
            // Rebuilt on every call, so each call creates new event container instances for the
            // same seven tests.
            _EmcTests = new List<Tuple<EventContainer, string>>()
            {
                new Tuple<EventContainer, string>(new StartRisoEventContainer(500, 500), "RISO 500 V"),
                new Tuple<EventContainer, string>(new StartRcontPlusEventContainer(), "RCONT +"),
                new Tuple<EventContainer, string>(new StartPreRisoPvMeasureEventContainer(), "PRE RISO PV"),
                new Tuple<EventContainer, string>(new StartEmcPvEventContainer(4), "EMC PV 4%"),
                new Tuple<EventContainer, string>(new StartEmcPvEventContainer(10), "EMC PV 10%"),
                new Tuple<EventContainer, string>(new StartEmcIscEventContainer(72), "EMC ISC I_PV_0"),
                new Tuple<EventContainer, string>(new StartEmcIscEventContainer(73), "EMC ISC I_PV_1")
            };

            return _EmcTests.Select(x => x.Item2).ToList();
        }

        public EmcMeasureResults GetMeasures()
        {
            var container = _PVM1530MBController.GetMeasurmentsContainer();
            // Any nonzero stop key byte counts as pressed.
            var flags0 = container.GetValue<byte>(IdValueEnum.ID_VALUE_UINT8_STATE_KEY_STOP) > 0;
            var flags1 = container.GetValue<byte>(IdValueEnum.ID_VALUE_UINT8_FLAGS1);

            // The stop key and flags are read before they are reset, so a state reported by this
            // call is cleared on the device afterwards.
            if (flags0)
                _PVM1530MBController.SetEvent(new ResetKeyEventContainer(0));

            if (flags1 > 0)
                _PVM1530MBController.SetEvent(new ResetFlags1EventContainer());

            var flags = new List<bool>();
            var flagsText = new List<string>();

            flags.Add(flags0);
            flagsText.Add("Stop key");

            // Each bit of flags1 maps to one named flag, bit 0 to bit 7. For example, flags1 =
            // 0x21 sets only IS_K14 (0x01) and IS_IO_IN0 (0x20).
            flags.Add((flags1 & 0x01) > 0);
            flagsText.Add(EmcFlags1.IS_K14.ToString());

            flags.Add((flags1 & 0x02) > 0);
            flagsText.Add(EmcFlags1.IS_K15.ToString());

            flags.Add((flags1 & 0x04) > 0);
            flagsText.Add(EmcFlags1.IS_K16.ToString());

            flags.Add((flags1 & 0x08) > 0);
            flagsText.Add(EmcFlags1.IS_I_NOISE.ToString());

            flags.Add((flags1 & 0x10) > 0);
            flagsText.Add(EmcFlags1.IS_U_NEG.ToString());

            flags.Add((flags1 & 0x20) > 0);
            flagsText.Add(EmcFlags1.IS_IO_IN0.ToString());

            flags.Add((flags1 & 0x40) > 0);
            flagsText.Add(EmcFlags1.IS_IO_IN1.ToString());

            flags.Add((flags1 & 0x80) > 0);
            flagsText.Add(EmcFlags1.IS_IO_IN2.ToString());

            // Nine flags go in a fixed order: stop key first, then flags1 bits 0 to 7.
            _MeasuresResults.AddFlags(flags, flagsText);

            var measures = new List<double>();
            var measuresText = new List<string>();
            var nameMeasures = new List<string>();

            var U_RMS_VALUE = container.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_U_RMS);
            measures.Add(U_RMS_VALUE);
            // An infinite reading is shown through ToString rather than the unit formatter, which
            // is called with 4 as its second argument.
            measuresText.Add(float.IsInfinity(U_RMS_VALUE) ? U_RMS_VALUE.ToString() : Utilities.UnitsConverter.CreateCompleteValueFormat(container.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_U_RMS), 4, false, Utilities.Units.Volt));
            nameMeasures.Add("U_RMS");

            var I_RMS_VALUE = container.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_I_RMS);
            measures.Add(I_RMS_VALUE);
            measuresText.Add(float.IsInfinity(I_RMS_VALUE) ? I_RMS_VALUE.ToString() : Utilities.UnitsConverter.CreateCompleteValueFormat(I_RMS_VALUE, 4, false, Utilities.Units.Ampere));
            nameMeasures.Add("I_RMS");

            // Resistance is derived as U_RMS / I_RMS. For example, 10 V / 0.5 A gives 20 Ω. A zero
            // current with a nonzero voltage gives infinity, which the check below prints
            // unformatted.
            var R_RMS_VALUE = container.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_U_RMS) / container.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_I_RMS);
            measures.Add(R_RMS_VALUE);
            measuresText.Add(float.IsInfinity(R_RMS_VALUE) ? R_RMS_VALUE.ToString() : Utilities.UnitsConverter.CreateCompleteValueFormat(R_RMS_VALUE, 4, false, Utilities.Units.Ohm));
            nameMeasures.Add("R[U_RMS/I_RMS]");

            // Temperatures are signed bytes at four consecutive ids starting from ID_VALUE_INT8_T_VALUE1.
            var T_VALUE_1 = container.GetValue<sbyte>(IdValueEnum.ID_VALUE_INT8_T_VALUE1 + 0);
            // The signed byte is widened when added to the double measures list.
            measures.Add(T_VALUE_1);
            measuresText.Add(float.IsInfinity(T_VALUE_1) ? T_VALUE_1.ToString() : Utilities.UnitsConverter.CreateCompleteValueFormat(T_VALUE_1, 4, false, Utilities.Units.Celsius));
            nameMeasures.Add("T_VALUE_1");

            var T_VALUE_2 = container.GetValue<sbyte>(IdValueEnum.ID_VALUE_INT8_T_VALUE1 + 1);
            measures.Add(T_VALUE_2);
            measuresText.Add(float.IsInfinity(T_VALUE_1) ? T_VALUE_2.ToString() : Utilities.UnitsConverter.CreateCompleteValueFormat(T_VALUE_2, 4, false, Utilities.Units.Celsius));
            nameMeasures.Add("T_VALUE_2");

            var T_VALUE_3 = container.GetValue<sbyte>(IdValueEnum.ID_VALUE_INT8_T_VALUE1 + 2);
            measures.Add(T_VALUE_3);
            measuresText.Add(float.IsInfinity(T_VALUE_3) ? T_VALUE_3.ToString() : Utilities.UnitsConverter.CreateCompleteValueFormat(T_VALUE_3, 4, false, Utilities.Units.Celsius));
            nameMeasures.Add("T_VALUE_3");

            var T_VALUE_4 = container.GetValue<sbyte>(IdValueEnum.ID_VALUE_INT8_T_VALUE1 + 3);
            measures.Add(T_VALUE_4);
            measuresText.Add(float.IsInfinity(T_VALUE_4) ? T_VALUE_4.ToString() : Utilities.UnitsConverter.CreateCompleteValueFormat(T_VALUE_4, 4, false, Utilities.Units.Celsius));
            nameMeasures.Add("T_VALUE_4");

            var U_PLUS_AVG_VALUE = container.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_U_PLUS_AVG);
            measures.Add(U_PLUS_AVG_VALUE);
            measuresText.Add(float.IsInfinity(U_PLUS_AVG_VALUE) ? U_PLUS_AVG_VALUE.ToString() : Utilities.UnitsConverter.CreateCompleteValueFormat(U_PLUS_AVG_VALUE, 4, false, Utilities.Units.Volt));
            nameMeasures.Add("U_PLUS_AVG");

            var U_MINUS_AVG_VALUE = container.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_U_MINUS_AVG);
            measures.Add(U_MINUS_AVG_VALUE);
            measuresText.Add(float.IsInfinity(U_MINUS_AVG_VALUE) ? U_MINUS_AVG_VALUE.ToString() : Utilities.UnitsConverter.CreateCompleteValueFormat(U_MINUS_AVG_VALUE, 4, false, Utilities.Units.Volt));
            nameMeasures.Add("U_MINUS_AVG");

            // Nine measures go in a fixed order, from U_RMS through U_MINUS_AVG, stamped with
            // local time.
            _MeasuresResults.AddResult(measures, measuresText, nameMeasures, DateTime.Now);

            return _MeasuresResults;
        }

        public string GetMeterIdentification()
        {
            var identification = _PVM1530MBController.ObtainDeviceDiscoveryParameters();
            // The result has the form name-serial_version.
            return identification.DeviceName + "-" + identification.SerialNumber + "_" + identification.SoftwareVersion;
        }

        public void ResetMeasureResults()
        {
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();
        }

        /// <summary>
        /// indexOfFunction indexes the accumulated Measures list, not the test list. An index past
        /// the list's end throws from the List indexer.
        /// </summary>
        public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
        {
            _MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
            _MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
        }

        public void StartMeasure(int indexOfFunction)
        {
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();

            // The order is user mode, then key reset, then the selected test event.
            _PVM1530MBController.SetEvent(new UserModeEventContainer());

            _PVM1530MBController.SetEvent(new ResetKeyEventContainer(0));
            // This relies on the list from GetFunctionTypes. The index must be within its seven
            // entries.
            _PVM1530MBController.SetEvent(_EmcTests[indexOfFunction].Item1);
        }

        public void StopMeasure()
        {
            _PVM1530MBController.SetEvent(new StopEventContainer());
        }
    }
}
