/*
 * Implements IEmcOrders on top of a PAT86 serial controller. GetFunctionTypes reads every test
 * from the meter, keeps those matching Patterns, adjusts them and stores them in m_EmcTests. The
 * names it returns share their indexes with m_EmcTests, so it must run before StartMeasure, which
 * takes an index into that list. GetMeasures polls the meter's status and extra readings, and
 * fills the shared m_MeasuresResults while the meter is measuring. StartMeasure and
 * ResetMeasureResults clear that object, and SetLimit writes into its Measures entries.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Utilities;
using Event = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.Event;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Emc
{
    public class Pat86EmcController : IEmcOrders
    {
        private readonly PAT86SerialController<PAT86SerialPortCommunication<PAT86FrameBuilder>, PAT86FrameBuilder>
            m_Pat86Controller;

        /// <summary>
        /// Null until GetFunctionTypes has run, so calling StartMeasure before then throws.
        /// </summary>
        private List<TestParameters> m_EmcTests;
        /// <summary>
        /// A single instance is reused across polls, and GetMeasures returns this same reference,
        /// so a caller holding it sees later changes.
        /// </summary>
        private EmcMeasureResults m_MeasuresResults;

        public Pat86EmcController(
            PAT86SerialController<PAT86SerialPortCommunication<PAT86FrameBuilder>, PAT86FrameBuilder> pat86Controller)
        {
            m_Pat86Controller = pat86Controller;
            m_MeasuresResults = new EmcMeasureResults();
        }

        /// <summary>
        /// Built anew on each access. A pattern whose flags are 0 accepts every test of its
        /// MeasureType.
        /// </summary>
        private Collection<MeasurePattern> Patterns => new()
        {
            new MeasurePattern(MeasureType.Riso, (ulong)(MeasureFlagsType.Riso100V | MeasureFlagsType.RisoLNPe)),
            new MeasurePattern(MeasureType.Riso, (ulong)(MeasureFlagsType.Riso1000V | MeasureFlagsType.RisoLNPe)),
            new MeasurePattern(MeasureType.ISub, 0),
            new MeasurePattern(MeasureType.Rpe, (ulong)(MeasureFlagsType.Rpe10A | MeasureFlagsType.RpeProbeProbe)),
            new MeasurePattern(MeasureType.IDelta, 0),
            new MeasurePattern(MeasureType.Power, 0),
            new MeasurePattern(MeasureType.Power, (ulong)(MeasureFlagsType.PowerClamps | MeasureFlagsType.PowerVoltIec)),
            new MeasurePattern(MeasureType.WeldU, 0),
            new MeasurePattern(MeasureType.Rpe, (ulong)(MeasureFlagsType.Rpe200mA | MeasureFlagsType.RpeProbeProbe))
        };

        public string GetMeterIdentification()
        {
            DeviceDiscoveryResult results = m_Pat86Controller.ObtainDeviceDiscoveryParameters();

            // For example, name "X", serial "1" and version "2" give "X-1_2".
            return $"{results.DeviceName}-{results.SerialNumber}_{results.SoftwareVersion}";
        }

        public EmcMeasureResults GetMeasures()
        {
            Status status = m_Pat86Controller.GetStatusInfo();

            Pat86EmcAdditionalResults additionalResults = m_Pat86Controller.GetEmcAdditionalValues();

            // Outside the Measure state a fresh empty result is returned, and the shared object is
            // left untouched.
            if (status.MeterState == MeterState.Measure)
            {
                double power = additionalResults.SupplyVoltage;
                string powerUnit = new UnitsPrefixMetric(power).TextValue(Units.Volt);

                double temperature = additionalResults.AcuTemperature;
                string temperatureUnit = new UnitsPrefixMetric(temperature).TextValue(Units.Celsius);

                double acuVoltage = additionalResults.AcuVoltage;
                string acuVoltageUnit = new UnitsPrefixMetric(acuVoltage).TextValue(Units.Volt);

                bool powerKeyIsPressed = status.PowerKeyPressed;

                // The press is cleared on the meter right away, but this poll still reports it as
                // true in the flags below.
                if (powerKeyIsPressed)
                {
                    m_Pat86Controller.SetEvent(Event.ClearKeyPowerPressed, new TestParameters());
                }

                // These three lists are read together by index: 0 is supply voltage, 1 is
                // temperature and 2 is AcuVoltage, each with its matching unit text and
                // description.
                List<double> additionalFunctionValues = new() { power, temperature, acuVoltage };

                List<string> additionalFunctionUnitsValues = new() { powerUnit, temperatureUnit, acuVoltageUnit };

                List<string> additionalDescriptions = new() { "Ładowarka", "Aku", "Aku" };

                List<bool> flagsArray = new() { powerKeyIsPressed };

                List<string> flagsDescriptions = new() { "Power key" };

                m_MeasuresResults.AddFlags(flagsArray, flagsDescriptions);

                status.Measure.AddEmcMeasureResults(m_MeasuresResults, additionalFunctionValues,
                    additionalFunctionUnitsValues, additionalDescriptions);

                m_MeasuresResults.FunctionName = status.Measure.MeasureName;
                return m_MeasuresResults;
            }

            return new EmcMeasureResults();
        }

        public List<string> GetFunctionTypes()
        {
            List<string> testParameters = new List<string>();
            // Rebuilt on every call, so indexes from an earlier call point into the new list. It
            // stays aligned with testParameters because each test is added to both in the same
            // step.
            m_EmcTests = new List<TestParameters>();
            List<TestParameters> allTests = m_Pat86Controller.GetAllTestParameters();
            foreach (TestParameters measure in allTests)
            {
                if (CheckMeasureInPatterns(measure))
                {
                    // Before a matching test is stored, its settle time is set, mains voltage is
                    // set to Un230V, and the 60 Hz option is turned off.
                    measure.TimeSetled = 65535;
                    measure.SetMainsVoltage(MainsVoltages.Un230V);
                    measure.SetMainsFrequency60Hz(false);
                    if (measure.MeasureType == MeasureType.WeldU)
                    {
                        // WeldU tests also get the U0Emc bit ORed into their own flags.
                        measure.FlagsType |= (ulong)MeasureFlagsType.U0Emc;
                    }

                    // Only the MainsNeed bit is cleared from the global flags; all other bits are
                    // kept.
                    measure.FlagsGlobal &= ~(ulong)MeasureFlagsGlobal.MainsNeed;

                    m_EmcTests.Add(measure);
                    testParameters.Add(measure.MeasureName);
                }
            }

            return testParameters;
        }

        public void StartMeasure(int indexOfFunction)
        {
            // Results are cleared before the start event so entries from the previous function
            // don't mix with the new one.
            m_MeasuresResults.Measures.Clear();
            m_Pat86Controller.SetEvent(Event.Start, m_EmcTests[indexOfFunction]);
        }

        public void StopMeasure()
        {
            m_Pat86Controller.SetEvent(Event.Stop, new TestParameters());
        }

        public void SetLimit(int indexOfFunction, double limitDown, double limitUp)
        {
            // The index points into m_MeasuresResults.Measures, not into the function list, and an
            // entry must already exist there. Right after StartMeasure or ResetMeasureResults the
            // list is empty.
            m_MeasuresResults.Measures[indexOfFunction].LimitDown = limitDown;
            m_MeasuresResults.Measures[indexOfFunction].LimitUp = limitUp;
        }

        public void ResetMeasureResults()
        {
            m_MeasuresResults.Measures.Clear();
        }

        private bool CheckMeasureInPatterns(TestParameters measure)
        {
            foreach (var pattern in Patterns)
            {
                // Checks that every pattern bit is set in the test's flags. With pattern 0x3,
                // flags 0x7 give 0x7&0x3=0x3 and match; flags 0x5 give 0x1 and fail.
                if (measure.MeasureType == pattern.FunctionType && (measure.FlagsType & pattern.FlagsType) == pattern.FlagsType)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
