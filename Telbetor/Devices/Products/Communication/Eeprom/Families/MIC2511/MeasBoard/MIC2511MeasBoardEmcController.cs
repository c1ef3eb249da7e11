/*
 * Runs EMC tests on the measuring board through its serial controller. GetFunctionTypes builds a
 * list of test events paired with labels and returns the labels. StartMeasure later sends the
 * event at the chosen position, so that list has to be built first. GetMeasures reads the board's
 * measurement container, records the stop key as a flag and appends four readings, each as a
 * number and as formatted text, to results kept between calls.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Utilities;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class MIC2511MeasBoardEmcController : IEmcOrders
    {
        private readonly MIC2511MeasBoardSerialController<
            MIC2511MeasBoardSerialPortCommunication<MIC2511MeasBoardFrameBuilder>, MIC2511MeasBoardFrameBuilder>
            _Mic2511MBController;

        /// <summary>
        /// Filled only by GetFunctionTypes, and rebuilt on every call. StartMeasure indexes it, so
        /// it is null before the first GetFunctionTypes.
        /// </summary>
        private List<Tuple<EventContainer, string>>? _EmcTests;
        private readonly EmcMeasureResults _MeasuresResults;

        public MIC2511MeasBoardEmcController(MIC2511MeasBoardSerialController<
            MIC2511MeasBoardSerialPortCommunication<MIC2511MeasBoardFrameBuilder>,
            MIC2511MeasBoardFrameBuilder> mic2511MBController)
        {
            _Mic2511MBController = mic2511MBController;
            _MeasuresResults = new EmcMeasureResults();
        }

        public List<string> GetFunctionTypes()
        {
            // The two 2500 V entries carry equal event parameters and differ only in their labels.
            _EmcTests = new List<Tuple<EventContainer, string>>()
            {
                new Tuple<EventContainer, string>(new StartRisoEventContainer(50.0f, 50.0f),
                    "RISO 50 V"),
                new Tuple<EventContainer, string>(new StartRisoEventContainer(100.0f, 100.0f),
                    "RISO 100 V"),
                new Tuple<EventContainer, string>(new StartRisoEventContainer(250.0f, 250.0f),
                    "RISO 250 V"),
                new Tuple<EventContainer, string>(new StartRisoEventContainer(500.0f, 500.0f),
                    "RISO 500 V"),
                new Tuple<EventContainer, string>(new StartRisoEventContainer(1000.0f, 1000.0f),
                    "RISO 1000 V"),
                new Tuple<EventContainer, string>(new StartRisoEventContainer(1500.0f, 1500.0f),
                    "RISO 1500 V"),
                new Tuple<EventContainer, string>(new StartRisoEventContainer(2000.0f, 2000.0f),
                    "RISO 2000 V"),
                new Tuple<EventContainer, string>(new StartRisoEventContainer(2500.0f, 2500.0f),
                    "RISO 2500 V"),
                new Tuple<EventContainer, string>(new StartRisoEventContainer(2500.0f, 2500.0f),
                    "RISO 2500 V AUTOISO L1-N"),
                new Tuple<EventContainer, string>(new StartRcontPlusEventContainer(),
                    "RCONT +"),
                new Tuple<EventContainer, string>(new StartRcontMinusEventContainer(),
                    "RCONT -"),
                new Tuple<EventContainer, string>(new StartRxEventContainer(),
                    "RX"),
                new Tuple<EventContainer, string>(new StartPreRcontEventContainer(),
                    "PRE RCONT"),
                new Tuple<EventContainer, string>(new StartPreMeasureEventContainer(),
                    "PRE MEASURE"),
            };
            return _EmcTests.Select(x => x.Item2).ToList();
        }

        public EmcMeasureResults GetMeasures()
        {
            var meas = _Mic2511MBController.GetMeasurmentsContainer();
            // A nonzero Id_Stop_button byte counts as pressed. The board is then sent
            // ResetKeyEventContainer(0), and this poll still reports the flag as true.
            bool stopState = meas.GetValue<byte>(IdValueEnum.Id_Stop_button) > 0;
            if (stopState)
            {
                _Mic2511MBController.SetEvent(new ResetKeyEventContainer(0));
            }

            var flags = new List<bool>();
            flags.Add(stopState);
            var flagsText = new List<string>();
            flagsText.Add("Stop key");
            _MeasuresResults.AddFlags(flags, flagsText);

            List<double> measure = new List<double>();
            List<string> text = new List<string>();
            List<string> name = new List<string>();
            
            var urms = meas.GetValue<float>(IdValueEnum.Id_Urms);
            measure.Add(urms);
            // An infinite reading is shown through ToString instead of the unit formatter. The
            // same pattern is repeated for each value below.
            text.Add(float.IsInfinity(urms)
                ? urms.ToString()
                : UnitsConverter.CreateCompleteValueFormat(
                    meas.GetValue<float>(IdValueEnum.Id_Urms),
                    4, false, Units.Volt));
            name.Add("U_RMS");
            
            // The check value and the formatted text both come from Id_Im_Units_1.
            var iun = meas.GetValue<float>(IdValueEnum.Id_Im_Units_1);
            measure.Add(iun);
            text.Add(float.IsInfinity(iun)
                ? iun.ToString()
                : UnitsConverter.CreateCompleteValueFormat(
                    iun,
                    4, false, Units.Ampere));
            name.Add("I_UN_FLT_RMS");
            
            var irms = meas.GetValue<float>(IdValueEnum.Id_Im_Precise_Units);
            measure.Add(irms);
            text.Add(float.IsInfinity(irms)
                ? irms.ToString()
                : UnitsConverter.CreateCompleteValueFormat(irms,
                    4, false, Units.Ampere));
            name.Add("I_RMS");

            // Divides the voltage by the Id_Im_Units_1 current, the reading stored as
            // I_UN_FLT_RMS, not by Id_Im_Precise_Units. A zero current with a nonzero voltage
            // gives infinity, which takes the ToString path.
            var r = meas.GetValue<float>(IdValueEnum.Id_Urms) /
                    meas.GetValue<float>(IdValueEnum.Id_Im_Units_1);
            measure.Add(r);
            text.Add(float.IsInfinity(r)
                ? r.ToString()
                : UnitsConverter.CreateCompleteValueFormat(r,
                    4, false, Units.Ohm));
            name.Add("R[U_RMS/I_RMS]");

            // Values are appended in the order U_RMS, I_UN_FLT_RMS, I_RMS, R, with their names at
            // matching positions.
            _MeasuresResults.AddResult(measure, text, name, DateTime.Now);
            name.Add(IdValueEnum.Id_Im_Units_1.ToString());
            
            return _MeasuresResults;
        }

        public string GetMeterIdentification()
        {
            var discoveryResult = _Mic2511MBController.ObtainDeviceDiscoveryParameters();
            // Builds DeviceName-SerialNumber_SoftwareVersion; "A", "7" and "B2" give "A-7_B2".
            return discoveryResult.DeviceName + "-" + discoveryResult.SerialNumber + "_" + discoveryResult.SoftwareVersion;
        }

        public void ResetMeasureResults()
        {
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();
        }

        public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
        {
            // indexOfFunction is used as a position in the stored Measures, not in the test list.
            _MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
            _MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
        }

        public void StartMeasure(int indexOfFunction)
        {
            _MeasuresResults.Measures.Clear();
            _MeasuresResults.Flags.Clear();
            // Each start sends a user-mode event and a key reset before the chosen test event. The
            // key reset is the same event that GetMeasures sends after a stop press.
            _Mic2511MBController.SetEvent(new UserModeEventContainer());
            _Mic2511MBController.SetEvent(new ResetKeyEventContainer(0));
            // Throws if GetFunctionTypes has not run yet, because _EmcTests is still null. It also
            // throws if the index is outside its 14 entries.
            _Mic2511MBController.SetEvent(_EmcTests[indexOfFunction].Item1);
        }

        public void StopMeasure()
        {
            // Sends one StopEventContainer and leaves the stored results unchanged.
            _Mic2511MBController.SetEvent(new StopEventContainer());
        }
    }
}
