/*
 * Drives an MPI-506 meter through the EMC test interface, offering only the tests that match seven
 * fixed patterns. GetFunctionTypes builds the test list that StartMeasure and GetMeasures index
 * into, so it must run first. StartMeasure clears the shared results object and sends a start
 * event. GetMeasures is then polled: it fills that object with key states and the accumulator
 * voltage, and sends start again with the same test whenever the meter is idle or finished.
 * StopMeasure sends a stop event.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Emc
{
    public class Mpi506EmcController : IEmcOrders
    {
        private MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder> m_Mpi506Controller;
        /// <summary>
        /// Created by GetFunctionTypes in the same order as the names it returns; m_IndexOfFunction
        /// selects from it.
        /// </summary>
        private List<TestParameters> m_EmcTests;
        /// <summary>
        /// One instance is reused across polls, and GetMeasures returns this same object, so a
        /// caller's reference keeps changing.
        /// </summary>
        private EmcMeasureResults m_MeasuresResults;
        private int m_IndexOfFunction;

        public Mpi506EmcController(MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder> mpi506Controller)
        {
            m_Mpi506Controller    = mpi506Controller;
            m_MeasuresResults     = new EmcMeasureResults();
        }

        /// <summary>
        /// A new collection is built on every read, so CheckMeasureInPatterns rebuilds it for each
        /// test it checks.
        /// </summary>
        private Collection<MeasurePattern> Patterns
        {
            get
            {
                return new Collection<MeasurePattern>
            {
                new MeasurePattern(MeasureType.Riso, (ulong) MeasureFlagsType.RisoLNPe),
                new MeasurePattern(MeasureType.RCont, 0),
                new MeasurePattern(MeasureType.Re, 0),
                new MeasurePattern(MeasureType.ZLoop, (ulong) MeasureFlagsType.ZloopLN),
                new MeasurePattern(MeasureType.ZLoop, (ulong) MeasureFlagsType.ZloopLPe),
                new MeasurePattern(MeasureType.ZLoop, (ulong) MeasureFlagsType.ZloopLPeRcd),
                new MeasurePattern(MeasureType.Rcd, (ulong) (MeasureFlagsType.RcdRe | MeasureFlagsType.Rcd100mA))
            };
            }
        }

        public EmcMeasureResults GetMeasures()
        {
            var actualStatus = m_Mpi506Controller.GetStatusInfo();
            bool isFunctionWorking;
            bool isMeasureFinished = false;

            // For a time-adjustable test, only Measure counts as running and nothing counts as
            // finished. Otherwise Idle counts as running and any state but Measure counts as
            // finished; because the running branch is checked first, Idle always goes there.
            if (actualStatus.Measure.Is(MeasureFlagsGlobal.TimeAdjustable))
            {
                isFunctionWorking = actualStatus.MeterState == MeterState.Measure;
            }
            else
            {
                isFunctionWorking = actualStatus.MeterState == MeterState.Idle;
                isMeasureFinished = actualStatus.MeterState != MeterState.Measure;
            }

            // A ZLoop test with the ZloopLPeRcd flag reads no extra values from the meter and uses
            // an empty Mpi506EmcAdditionalResults instead.
            var additionalResults = actualStatus.Measure.MeasureType == MeasureType.ZLoop && actualStatus.Measure.Is(MeasureFlagsType.ZloopLPeRcd)
                                                                                    ? new Mpi506EmcAdditionalResults()
                                                                                    : m_Mpi506Controller.GetEmcAdditionalValues();


            if (isFunctionWorking)
            {
                bool powerKeyPressed = actualStatus.PowerKeyPressed;
                if (powerKeyPressed)
                {
                    m_Mpi506Controller.SetEvent(Event.ClearKeyPowerPressed, new TestParameters());
                }

                var values = new List<double> { additionalResults.AcuVoltage };
                var prefixedUnits = new List<string> { new UnitsPrefixMetric(additionalResults.AcuVoltage).TextValue(Units.Volt) };
                var prefixedNames = new List<string> { "AcuVoltage" };

                // keysStates and keysNames are paired by position, so an entry added to one must
                // go at the same place in the other.
                var keysStates = new List<bool>();
                keysStates.Add(powerKeyPressed);
                keysStates.Add(additionalResults.KeysDown);
                keysStates.Add(additionalResults.KeysEnter);
                keysStates.Add(additionalResults.KeysEsc);
                keysStates.Add(additionalResults.KeysLeft);
                keysStates.Add(additionalResults.KeysRight);
                keysStates.Add(additionalResults.KeysSetSel);
                keysStates.Add(additionalResults.KeysStart);
                keysStates.Add(additionalResults.KeysUp);

                var keysNames = new List<string>();
                keysNames.Add("Power key");
                keysNames.Add("Down key");
                keysNames.Add("Enter key");
                keysNames.Add("Esc key");
                keysNames.Add("Left key");
                keysNames.Add("Right key");
                keysNames.Add("SetSel key");
                keysNames.Add("Start key");
                keysNames.Add("Up key");

                m_MeasuresResults.AddFlags(keysStates, keysNames);
                actualStatus.Measure.AddEmcMeasureResults(m_MeasuresResults, values, prefixedUnits, prefixedNames);

                m_MeasuresResults.FunctionName = actualStatus.Measure.MeasureName;

                // Idle means no test is running, so the same test is started again before the
                // results are returned.
                if (actualStatus.MeterState == MeterState.Idle)
                {
                    m_Mpi506Controller.SetEvent(Event.Start, m_EmcTests[m_IndexOfFunction]);
                }

                return m_MeasuresResults;
            }

            // Reached only by a non-time-adjustable test in a state other than Measure or Idle.
            // The test is restarted and the gathered results are returned without being updated.
            if (isMeasureFinished)
            {
                m_Mpi506Controller.SetEvent(Event.Start, m_EmcTests[m_IndexOfFunction]);
                return m_MeasuresResults;
            }

            // Any other state returns a fresh empty object and leaves the shared results
            // untouched.
            return new EmcMeasureResults();
        }


        public List<string> GetFunctionTypes()
        {
            var result = new List<string>();

            m_EmcTests = new List<TestParameters>();

            foreach (var test in m_Mpi506Controller.GetAllTestParameters())
            {
                if (!CheckMeasureInPatterns(test))
                    continue;

                // Each matching test is changed before it is stored: settle time is set to the
                // UInt16 maximum, mains to 230 V, the 60 Hz option is switched off and the
                // MainsNeed global flag is cleared.
                test.TimeSetled = UInt16.MaxValue;
                test.SetMainsVoltage(MainsVoltages.Un230V);
                test.SetMainsFrequency60Hz(false);
                test.FlagsGlobal &= ~(ulong)MeasureFlagsGlobal.MainsNeed;
                m_EmcTests.Add(test);
                result.Add(test.MeasureName);
            }

            return result;
        }

        public string GetMeterIdentification()
        {
            var identification = m_Mpi506Controller.ObtainDeviceDiscoveryParameters();
            return identification.DeviceName + "-" + identification.SerialNumber + "_" + identification.SoftwareVersion;
        }

        /// <summary>
        /// Indexes the results' Measures list, which StartMeasure and ResetMeasureResults empty, so
        /// the index must point to an entry already present.
        /// </summary>
        public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
        {
            m_MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
            m_MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
        }

        public void StartMeasure(int indexOfFunction)
        {
            // Results are cleared before the start event, so measures from an earlier test do not
            // mix with the new one.
            m_MeasuresResults.Measures.Clear();
            m_IndexOfFunction = indexOfFunction;
            m_Mpi506Controller.SetEvent(Event.Start, m_EmcTests[m_IndexOfFunction]);
        }

        public void StopMeasure()
        {
            m_Mpi506Controller.SetEvent(Event.Stop, new TestParameters());
        }

        public void ResetMeasureResults()
        {
            m_MeasuresResults.Measures.Clear();
        }

        /// <summary>
        /// A test matches when its type equals a pattern's type and its flags contain every bit of
        /// that pattern's flags. A zero pattern flag therefore accepts any flags of that type,
        /// while the Rcd pattern needs both RcdRe and Rcd100mA set.
        /// </summary>
        bool CheckMeasureInPatterns(TestParameters measure)
        {
            foreach (var pattern in Patterns)
            {
                if (measure.MeasureType == pattern.FunctionType && (measure.FlagsType & pattern.FlagsType) == pattern.FlagsType)
                    return true;
            }
            return false;
        }
    }
}
