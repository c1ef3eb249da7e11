/*
 * Drives whole sessions: a bench session is prepared, validated, opened and closed with its
 * devices, and a bare session runs hand-made steps and describes the ones that ran. The product
 * session settings are also checked as they switch their data store options. The bench tests
 * capture the text of the dialogs shown along the way and compare it with the resource messages.
 */
using System.Windows.Forms;
using Telbetor.CommonPrototypes;
using Telbetor.Diagnostics;
using Telbetor.SF;
using Telbetor.SF.Specialized;
using Telbetor.SF.Specialized.Enum;
using Xunit;

namespace Telbetor.Tests.Sessions
{
    [Collection("sessions-ui")]
    public class SessionTests
    {
        [Fact]
        public void SessionPreparesItsDevicesOpensTheirControllersAndClosesThemWithIt()
        {
            Ui.Run(() =>
            {
                using (var session = new BenchSession().Create())
                {
                    var told = "";
                    Ui.Then(Ui.Press("OK", form => told = Ui.All(form).OfType<Label>().First().Text));
                    // Session settings cannot be loaded here, yet Prepare still returns true after
                    // showing the message about using the defaults.
                    Assert.True(session.Prepare(null));
                    Assert.Equal(Telbetor.SF.Properties.Resources.M_CannotLoadSessionSettingsUsingDefault, told);
                    // Settings that could not be loaded fall back to the manual controllers, applied to each device.
                    Assert.All(session.Devices, d => Assert.Contains("Manual", d.Controller.GetType().Name));
                    // The devices' settings match the session's device settings list, in the same
                    // order.
                    Assert.Equal(session.Devices.Select(d => d.DeviceSettings), session.Settings.DevicesFunctionalitySettings.Cast<object>());
                    Assert.IsType<Telbetor.SF.UI.Controls.StepProcessSessionUserInterface>(session.UserInterface);

                    var (calibrator, meter) = session.ChooseBench();
                    // An empty ValidateSettings result means no setting is reported as wrong.
                    Assert.Equal("", session.ValidateSettings());
                    // Preparing opens the calibrator's serial port and lets the meter answer its
                    // identity query, with the answer ending in a newline.
                    Assert.True(session.SessionPrepared());
                    Assert.True(calibrator.SerialPort.IsOpen);
                    Assert.Equal(Stubs.Devices.Sessions.RigolDm3068.Identity + "\n", meter.ObtainDeviceName());

                    var closed = 0;
                    session.SessionClosed += (sender, e) => closed++;
                    // Closing raises SessionClosed exactly once, closes the port and leaves the
                    // meter disposed, so a later query throws.
                    session.CloseSession();
                    Assert.Equal(1, closed);
                    Assert.False(calibrator.SerialPort.IsOpen);
                    Assert.Throws<ObjectDisposedException>(() => meter.ObtainDeviceName());
                }
            });
        }

        [Fact]
        public void SessionIsNotPreparedWhileADeviceCannotBeReached()
        {
            Ui.Run(() =>
            {
                using (var session = new BenchSession().Create())
                {
                    Ui.Then(Ui.Press("OK"));
                    session.Prepare(null);
                    // An empty port name is caught by validation, and the message names the device
                    // and its controller.
                    var (calibrator, meter) = session.ChooseBench("");
                    Assert.Equal("Calibrator : [Fluke 5502A serial controller] - " + Telbetor.Devices.Properties.Resources.M_NoSerialPortSelected, session.ValidateSettings());

                    (calibrator, meter) = session.ChooseBench("/tmp/no-such-line");
                    var shown = "";
                    Ui.Then(Ui.Press("OK", f => shown = Ui.All(f).OfType<Label>().Last().Text));
                    // A path that names no device gets past validation, but SessionPrepared fails.
                    // Its message names the calibrator and its controller, and the meter's
                    // background controller stays null.
                    Assert.False(session.SessionPrepared());
                    Assert.Contains("Calibrator - Fluke 5502A serial controller", shown);
                    Assert.Null(meter.BackgroundProcedureController);
                }
            });
        }

        [Fact]
        public void StepProcessSessionRunsTheSelectedStepsInOrderAndDescribesTheFinishedOnes()
        {
            // There is no bench here: the session is built bare and its user interface is assigned
            // through reflection.
            var session = new CommonSession<ProductSessionSettings>();
            var ui = new Telbetor.SF.UI.Controls.StepProcessSessionUserInterface();
            typeof(Session).GetProperty(nameof(Session.UserInterface)).SetValue(session, ui);
            var order = new List<string>();
            // Each step's procedure records its title, sets its result and returns whether to stop
            // the run.
            CommonStep Step(CommonStepsNamesEnum name, bool result, bool terminate)
            {
                var step = new CommonStep(new CommonStepNamesDecoder(name));
                step.Procedure = s => { order.Add(s.StepTitle); s.Result = result; return terminate; };
                session.Steps.Add(step);
                return step;
            }
            var first = Step(CommonStepsNamesEnum.Begin, true, false);
            // Unselected steps are skipped, so the beeper check never runs.
            Step(CommonStepsNamesEnum.BeeperCheck, false, false).Selected = false;
            var measured = Step(CommonStepsNamesEnum.DCVoltageMeasurementCheck, true, false);
            measured.ManualTimes.Add(new TimeContainer { StartTime = new DateTime(2024, 1, 1, 10, 0, 0), StopTime = new DateTime(2024, 1, 1, 10, 5, 0) });
            // Of the two manual times, the open one with no stop time adds nothing. The closed
            // 5-minute interval gives the 300 seconds expected below.
            measured.ManualTimes.Add(new TimeContainer { StartTime = new DateTime(2024, 1, 1, 10, 10, 0) });
            // Returning true stops the run after this step, so FinishChecking never runs.
            Step(CommonStepsNamesEnum.ShutdownAll, false, true);
            Step(CommonStepsNamesEnum.FinishChecking, true, false);

            Assert.False(session.RunSteps());
            Assert.Equal(new[] { first.StepTitle, measured.StepTitle, session.Steps[3].StepTitle }, order);
            // After the run no step is current, and the text box lists the finished steps.
            Assert.Null(session.CurrentStep);
            Assert.Contains(measured.StepTitle, ui.Controls.OfType<RichTextBox>().Single().Text);

            var info = session.CompleteSessionInfo().StepsInfo;
            // Only the three steps that ran are described, numbered 0 to 2 with no gap left for
            // the skipped beeper check.
            Assert.Equal(new[] { "SN_Begin", "SN_DCVoltageMeasurementCheck", "SN_ShutdownAll" }, info.Select(i => i.StepName));
            Assert.Equal(new[] { 0, 1, 2 }, info.Select(i => i.StepIndex));
            // The measured step's manual time is the 300 seconds of its one closed interval.
            Assert.Equal((true, 300, measured.StepImpulsId, measured.StartTime), (info[1].Result, info[1].StepManualTime, info[1].StepImpulsIndex, info[1].StepStartTime));
            Assert.True(info[1].StepStopTime >= info[1].StepStartTime);

            var empty = new SessionStep("No procedure");
            // A step with no procedure throws when it is run, and the message ends with the step
            // title in brackets.
            var failure = Assert.Throws<StepProcedureNotInitializedException>(() => empty.Procedure(empty));
            Assert.EndsWith("[No procedure]", failure.Message);
        }

        [Fact]
        public void ProductSessionSettingsTestTheDatabaseOnlyForACentralizedStore()
        {
            // RunArguments is shared static state, so it is copied here and put back in finally.
            var saved = ApplicationInstance.RunArguments.ToList();
            try
            {
                var session = new CommonSession<ProductSessionSettings>();
                session.PrepareSettingsInitializationParameters();
                var settings = new ProductSessionSettings();
                settings.SetSession(session);
                settings.DoSessionDependentPreviewPreparationWorks();
                var test = settings.AdditionalToolStripItems.OfType<ToolStripButton>().First();
                var restore = settings.AdditionalToolStripItems.OfType<ToolStripButton>().Last();
                // By default the store is centralized on the configured server path, and the test
                // button is enabled.
                Assert.Equal((SessionDataStoreAccessType.Centralized, Telbetor.SF.Properties.Settings.Default.ServerPath, true),
                    (settings.SessionDataStoreAccessSettings.SessionDataStoreAccessType, settings.SessionDataStoreAccessSettings.ServerPath, test.Enabled));

                // The test button follows the access type at once and is disabled for a local
                // store.
                settings.SessionDataStoreAccessSettings.SessionDataStoreAccessType = SessionDataStoreAccessType.Local;
                Assert.False(test.Enabled);
                settings.SessionDataStoreAccessSettings.ServerPath = "elsewhere";
                // The restore button puts back the server path from the settings.
                restore.PerformClick();
                Assert.Equal(Telbetor.SF.Properties.Settings.Default.ServerPath, settings.SessionDataStoreAccessSettings.ServerPath);

                // With the offline argument present, SetDefault picks a local store with no path,
                // resets the series count to 1 and leaves the test button disabled.
                ApplicationInstance.RunArguments.Add(Telbetor.Enums.SessionTypesArguments.OfflineAccess);
                settings.MeasumerentsInSeries = 5;
                settings.SetDefault();
                Assert.Equal((SessionDataStoreAccessType.Local, "", 1, false),
                    (settings.SessionDataStoreAccessSettings.SessionDataStoreAccessType, settings.SessionDataStoreAccessSettings.ServerPath, settings.MeasumerentsInSeries, test.Enabled));
            }
            finally
            {
                ApplicationInstance.RunArguments.Clear();
                ApplicationInstance.RunArguments.AddRange(saved);
            }
        }
    }
}
