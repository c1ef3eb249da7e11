using System.Reflection;
using System.Windows.Forms;
using Telbetor.CommonPrototypes;
using Telbetor.Devices;
using Telbetor.Devices.Measurements.Enums;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized;
using Telbetor.SF.Workstation;
using Xunit;

namespace Telbetor.Tests.Sessions
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel with each other, which keeps the
    /// window-hosting test apart from other sessions-ui tests.
    /// </summary>
    [Collection("sessions-ui")]
    public class CommonPrototypesTests
    {
        [Fact]
        public void EveryStepKindDecodesToItsTitleItsCheckingNameAndAnId()
        {
            // Maps each public static field name of CheckingStepNames to its string, so a kind
            // with a same-named field must decode to that name; kinds without such a field skip
            // the name check.
            var names = typeof(CheckingStepNames).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f.Name, f => (string)f.GetValue(null));
            var wrong = new List<string>();
            foreach (CommonStepsNamesEnum kind in Enum.GetValues(typeof(CommonStepsNamesEnum)))
            {
                var decoder = new CommonStepNamesDecoder(kind);
                if (string.IsNullOrWhiteSpace(decoder.GetStepTitle())) wrong.Add(kind + ": no title");
                if (names.TryGetValue(kind.ToString(), out var name) && name != decoder.GetStepName()) wrong.Add(kind + ": " + decoder.GetStepName());
                if (decoder.GetStepId() < 3001 || decoder.GetStepId() > 3300) wrong.Add(kind + ": id " + decoder.GetStepId());
            }
            // Failures are collected first, so one run lists every wrong kind instead of stopping
            // at the first.
            Assert.Empty(wrong);
            var step = new CommonStep(new CommonStepNamesDecoder(CommonStepsNamesEnum.SerialNumberCheck));
            // SerialNumberCheck takes id 3001, the lowest allowed, and its title from the
            // StepTitles resources.
            Assert.Equal((3001u, Telbetor.SF.CommonPrototypes.Properties.StepTitles.SN_SerialNumberCheck), (step.StepImpulsId, step.StepTitle));
        }

        [Theory]
        [InlineData(InputParameterRole.NumericConstantWithDeviation, 10.09, true)]
        [InlineData(InputParameterRole.NumericConstantWithDeviation, 10.11, false)]
        [InlineData(InputParameterRole.NumericConstantWithDeviation, 9.9, true)]
        [InlineData(InputParameterRole.NumericConstantWithMinMax, 9.5, true)]
        [InlineData(InputParameterRole.NumericConstantWithMinMax, 10.6, false)]
        [InlineData(InputParameterRole.NumericConstant, 10.004, true)]
        [InlineData(InputParameterRole.NumericConstant, 10.01, false)]
        public void InputParametersJudgeAMeasuredValueByTheirRole(InputParameterRole role, double measured, bool passes)
        {
            var set = new CommonSessionInputParametersSet();
            // With expected 10 and deviation 0.01, the deviation role accepts 9.9 and 10.09 but
            // not 10.11, as 10 ± 1 % of 10 gives 9.9 to 10.1; the min/max role uses 9 to 10.5, so
            // 9.5 passes and 10.6 fails.
            set.CheckingParameters.Add(new CommonInputParameter
            {
                ParameterName = "U", Role = role, ExpectedNumericValue = 10, StrictMinNumericValueDeviation = 0.01, StrictMaxNumericValueDeviation = 0.01,
                StrictMinNumericValue = 9, StrictMaxNumericValue = 10.5, ResolutionValue = 0.01, Comment = "DC voltage"
            });
            // The value from the indexer is changed to 99, yet the parameter made from a second
            // lookup still expects 10, so the set's entry is not changed through it.
            var copy = set["U"];
            copy.ExpectedNumericValue = 99;
            var parameter = set["U"].CreateCheckedParameter("U DC");
            parameter.NumericValue = measured;

            Assert.Equal(passes, parameter.Validate());
            Assert.Equal(("U", "U DC", "DC voltage", 10.0), (parameter.ParameterName, parameter.ParameterHeader, parameter.Description, parameter.ExpectedNumericValue));
            // An unknown name throws ArgumentOutOfRangeException rather than returning null.
            Assert.Throws<ArgumentOutOfRangeException>(() => set["I"]);
        }

        // With no resolution set, the limits of a deviation from a nominal value stay as computed:
        // 10 +/- (1 % of 10 + 0.02) gives 9.88 to 10.12.
        [Theory]
        [InlineData(10.1, true)]
        [InlineData(10.2, false)]
        public void ADeviationFromANominalValueWithNoResolutionKeepsItsLimits(double measured, bool passes)
        {
            var input = new CommonInputParameter
            {
                ParameterName = "U", Role = InputParameterRole.NumericConstantWithDeviation, ExpectedNumericValue = 10, StrictMinNumericValueDeviation = 0.01,
                StrictMaxNumericValueDeviation = 0.01, StrictMinNumericValueDeviationDigits = 0.02, StrictMaxNumericValueDeviationDigits = 0.02
            };
            var parameter = input.CreateCheckedParameter("U DC", 10);
            parameter.NumericValue = measured;

            Assert.Equal(passes, parameter.Validate());
        }

        [Fact]
        public void CommonSessionDrivesTheCalibratorAndReadsTheMultimeter()
        {
            Ui.Run(() =>
            {
                using (var session = new BenchSession().Create())
                {
                    // The OK press is queued before Prepare is called, so it is waiting for the
                    // window Prepare opens.
                    Ui.Then(Ui.Press("OK"));
                    session.Prepare(null);
                    using (Ui.Host(session.UserInterface))
                    {
                        // Until ChooseBench picks the Fluke controller the calibrator type is
                        // Manual; after it the session counts as prepared and the type is
                        // Fluke5502A.
                        Assert.Equal(CalibratorTypes.Manual, session.GetCalibratorType(session.CalibratorDevice));
                        session.ChooseBench();
                        Assert.True(session.SessionPrepared());
                        Assert.Equal(CalibratorTypes.Fluke5502A, session.GetCalibratorType(session.CalibratorDevice));

                        // DC current CMC from 0 to 1 with A 0.001 and B 0.0002: at 0.5 the
                        // uncertainty is 0.001 × 0.5 + 0.0002 = 0.0007, asserted below, while 2.0,
                        // outside the range, gives NaN.
                        session.CMCParametersSet.CMCParameters.Add(new CMCParameter { MeasurementFunction = CMCMeasurementFunction.IW01_CurrentDc, RangeMin = 0, RangeMax = 1, CMCFactorA = 0.001, CMCFactorB = 0.0002 });
                        // The used device's name differs in case from the pattern's, yet the
                        // lookup at the end finds the pattern's DCI value for the multimeter and
                        // returns null for ACI, which the pattern lacks.
                        session.SessionInfo.UsedDevices.Add(new DeviceDiscoveryResult { DeviceTypeId = (uint)DeviceTypes.Multimeter, DeviceName = "RIGOL SERIAL CONTROLLER", SerialNumber = "DM3R1" });
                        session.WorkstationPatterns.Add(new WorkstationPattern
                        {
                            DeviceTypeId = (int)DeviceTypes.Multimeter, DeviceName = "Rigol serial controller", SerialNumber = "DM3R1",
                            PatternParameters = { new WorkstationPatternParameter { ParameterName = "DCI", NumericRealValue = 0.4998 } }
                        });
                        var inputs = new CommonSessionInputParametersSet();
                        // Expected 0.5 with 1 % deviation gives 0.495 to 0.505, so the 0.5 the
                        // multimeter reads passes.
                        inputs.CheckingParameters.Add(new CommonInputParameter
                        {
                            ParameterName = "I", Role = InputParameterRole.NumericConstantWithDeviation, ExpectedNumericValue = 0.5,
                            StrictMinNumericValueDeviation = 0.01, StrictMaxNumericValueDeviation = 0.01, ResolutionValue = 0.001
                        });

                        var step = new CommonStep(new CommonStepNamesDecoder(CommonStepsNamesEnum.CurrentMeasurementCheck));
                        step.Procedure = s =>
                        {
                            session.CalibratorDevice.Realizer.SetDCCurrent(0.5);
                            var current = inputs["I"].CreateCheckedParameter("I DC");
                            current.NumericValue = session.MultimeterDevice.Realizer.GetDCCurrent(CurrentRangeEnum.AutoRange);
                            current.UncertaintyValue = session.CMCUncertainty(current.NumericValue, MeasurementFunction.MeasureCurrentDc);
                            s.Result = current.Validate();
                            session.CurrentCheckingStep.CheckedParameters.Add(current);
                            // Logging writes into the session's single text box, where "I DC : "
                            // is checked below.
                            session.LogCheckedParameter(current, "A");
                            session.CalibratorDevice.Realizer.SetAllCalibratorOutputsOff();
                            return false;
                        };
                        session.Steps.Add(step);

                        Assert.True(session.RunSteps());
                        var measured = session.CompleteSessionInfo().StepsInfo.Single().CheckedParameters.Single();
                        Assert.Equal((0.5, 0.0007, true), (measured.NumericValue, Math.Round(measured.UncertaintyValue, 10), measured.Result));
                        Assert.Equal(new[] { "Out 0.50000000 A, 0.00000000 Hz", "OPER", "OPER?", "STBY" }, session.Calibrator.Lines.Skip(session.Calibrator.Lines.Count - 4));
                        Assert.False(session.Calibrator.Operating);
                        Assert.Equal("DCI", session.Multimeter.Function);
                        Assert.Contains("I DC : ", Ui.All(session.UserInterface).OfType<RichTextBox>().Single().Text);
                        Assert.Equal(0.4998, session.GetWorkstationPatternParameter(session.MultimeterDevice, "DCI").NumericRealValue);
                        Assert.Null(session.GetWorkstationPatternParameter(session.MultimeterDevice, "ACI"));
                        Assert.True(double.IsNaN(session.CMCUncertainty(2.0, MeasurementFunction.MeasureCurrentDc)));
                    }
                }
            });
        }
    }
}
