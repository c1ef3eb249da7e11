/*
 * Tests the session dialogs and controls by acting as a scripted operator. Each body runs in
 * Ui.Run on its own STA thread with the invariant culture, hosts the control in a shown form
 * through Ui.Host, and queues the operator's answers with Ui.Then before making the call that
 * waits. The queued steps tick on a Forms timer, so they run only while that call pumps messages.
 * Steps reach private parts through Ui.Field and Ui.All, record what they saw, and the test
 * compares those records once the call returns.
 */
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Telbetor.ComponentModel;
using Telbetor.Data;
using Telbetor.Enums;
using Telbetor.Security;
using Telbetor.SF.Drawing.Charts;
using Telbetor.SF.Specialized;
using Telbetor.SF.UI;
using Telbetor.SF.UI.Controls;
using Telbetor.SF.UI.Controls.CheckedComboBox;
using Xunit;

namespace Telbetor.Tests.Sessions
{
    /// <summary>
    /// Puts the class in the collection whose definition disables parallel runs, so no two tests
    /// drive windows at the same moment.
    /// </summary>
    [Collection("sessions-ui")]
    public class DialogTests
    {
        /// <summary>
        /// The error texts the tests expect on the accept button: NoInput for an empty entry and
        /// BadFormat for one that does not parse. They are compared verbatim.
        /// </summary>
        private const string NoInput = "No input data.";
        private const string BadFormat = "Invalid data format.";

        [Fact]
        public void InputBoxTakesEachKindOfInputThroughItsRule()
        {
            Ui.Run(() =>
            {
                var box = new InputBox();
                using (Ui.Host(box))
                {
                    var accept = Ui.Field<Button>(box, "m_ButtonAccept");
                    var errors = new List<string>();
                    // Builds one operator step for one try. It types into the last TextBox that
                    // Ui.All reaches, presses accept, and records the error shown on that button.
                    // Each try therefore adds exactly one entry to errors, and the entry is ""
                    // when the input was taken.
                    Action enter(string text) => () =>
                    {
                        Ui.All(box).OfType<TextBox>().Last().Text = text;
                        accept.PerformClick();
                        errors.Add(Ui.Field<ErrorProvider>(box, "m_ErrorProvider").GetError(accept));
                    };

                    // The steps must be queued before GetInt because it waits for them. Traced: ""
                    // gives NoInput; "99999999999" exceeds the int range and gives BadFormat; "0"
                    // fails v > 0 and gives the caller's text; "12" is taken.
                    Ui.Then(enter(""), enter("99999999999"), enter("0"), enter("12"));
                    var integer = box.GetInt(v => v > 0, true, "How many?", "Positive only");
                    Assert.Equal((DialogResultCross.OK, 12), (integer.DialogResult, integer.IntegerValue));

                    // "" gives NoInput; "-" gives BadFormat; "-0.5" parses but fails v >= 0; "2.5"
                    // is taken. It parses with a point because Ui.Run set the invariant culture.
                    Ui.Then(enter(""), enter("-"), enter("-0.5"), enter("2.5"));
                    var real = box.GetDouble(v => v >= 0, true, "Value?", "Not negative");
                    Assert.Equal((DialogResultCross.OK, 2.5), (real.DialogResult, real.DoubleValue));

                    // Only three tries are queued here. "" gives NoInput, "ab" fails the length
                    // rule, and "abc" is taken.
                    Ui.Then(enter(""), enter("ab"), enter("abc"));
                    var text = box.GetString(s => s.Length >= 3, c => char.IsLetter(c), true, "Name?", "Three letters", 10);
                    Assert.Equal((DialogResultCross.OK, "abc"), (text.DialogResult, text.TextValue));
                    // Calls the private key handler directly with a digit. The char rule passed to
                    // GetString accepts letters only, so the test expects the handler to mark the
                    // key as handled.
                    var digit = new KeyPressEventArgs('7');
                    typeof(InputBox).GetMethod("TextBox_StringKeyPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(box, new object[] { Ui.All(box).OfType<TextBox>().Last(), digit });
                    Assert.True(digit.Handled);

                    // Eleven entries, in the order of the three prompts above: four tries, four
                    // tries, then three.
                    Assert.Equal(new[] { NoInput, BadFormat, "Positive only", "", NoInput, BadFormat, "Not negative", "", NoInput, "Three letters", "" }, errors);

                    // Pressing accept at once takes the preselected index 1, which is "B" in the
                    // list below.
                    Ui.Then(() => accept.PerformClick());
                    var chosen = box.SelectOne(new[] { "A", "B", "C" }, false, "Which?", 1);
                    Assert.Equal((DialogResultCross.OK, "B"), (chosen.DialogResult, chosen.TextValue));
                    // No step is queued for this call, so the test only proceeds if an empty
                    // choice list returns Abort without waiting for an answer.
                    Assert.Equal(DialogResultCross.Abort, box.SelectOne(new string[0], true, "Which?", 0).DialogResult);

                    // A timed prompt nobody answers cancels itself.
                    var late = box.GetInt(null, true, "Soon", null, 0);
                    Assert.Equal((DialogResultCross.Cancel, 0), (late.DialogResult, late.IntegerValue));
                }
            });
        }

        [Fact]
        public void InputBoxTakesASetOfNumbersOnlyWhenEveryRowIsFilledAndValid()
        {
            Ui.Run(() =>
            {
                var box = new InputBox();
                using (Ui.Host(box))
                {
                    var accept = Ui.Field<Button>(box, "m_ButtonAccept");
                    var errors = new List<string>();
                    // Each try first ends any cell edit still open, so the value written next is
                    // not overwritten. It then sets the value of row 1, the "I" row, and presses
                    // accept. Row 0 keeps the default it was given.
                    Action enter(object second) => () =>
                    {
                        var grid = Ui.All(box).OfType<DataGridView>().Single();
                        grid.EndEdit();
                        grid.Rows[1].Cells[1].Value = second;
                        accept.PerformClick();
                        errors.Add(Ui.Field<ErrorProvider>(box, "m_ErrorProvider").GetError(accept));
                    };
                    // null gives NoInput; 50.0 fails v < 10 and gives the error text with the
                    // failing row's name in brackets; 5.0 is taken.
                    Ui.Then(enter(null), enter(50.0), enter(5.0));
                    // The defaults array holds one value, so only the "U" row starts filled and
                    // the "I" row starts empty.
                    var result = box.GetDoubles(new[]
                    {
                        new IncomparablePair<string, ValidateDecimal>("U", v => v > 0), new IncomparablePair<string, ValidateDecimal>("I", v => v < 10)
                    }, true, "Values?", "Out of range", new[] { 230.0 });

                    Assert.Equal(DialogResultCross.OK, result.DialogResult);
                    // 230.0 comes from the default for the first row and 5.0 from the last try.
                    Assert.Equal(new[] { 230.0, 5.0 }, result.DoubleValues);
                    Assert.Equal(new[] { NoInput, "Out of range [I]", "" }, errors);
                }
            });
        }

        [Fact]
        public void DialogBoxWaitsUntilFinishedOrUntilItsWindowCloses()
        {
            Ui.Run(() =>
            {
                var box = new DialogBox();
                // The form is not disposed here. The second Dialog call below ends by closing it.
                var form = Ui.Host(box);
                var begun = 0;
                box.DialogBegun += (sender, e) => begun++;
                // The first step checks that the box is visible while Dialog waits. The second
                // step ends the wait by setting Finished.
                Ui.Then(() => Assert.True(box.Visible), () => box.Finished = true);
                box.Dialog();
                Assert.False(box.Visible);

                // Closing the host window ends the second wait. Finished is never set, and the
                // test expects it to stay false.
                Ui.Then(() => form.Close());
                box.Dialog();
                Assert.False(box.Finished);
                // DialogBegun is counted once per Dialog call, whichever way that call ended.
                Assert.Equal(2, begun);
            });
        }

        [Fact]
        public void DialogBoxWaitsForTheAnswerAgainAfterItsWindowRefusedToClose()
        {
            Ui.Run(() =>
            {
                var box = new DialogBox();
                var form = Ui.Host(box);
                var refuse = true;
                // Every close is cancelled while refuse is true.
                form.FormClosing += (sender, e) => e.Cancel = refuse;
                Ui.Then(() => form.Close());
                // The test only proceeds if this call returns after the refused close.
                box.Dialog();

                var answered = false;
                // The second call must wait for this step. answered being true shows it did not
                // return at once because of the earlier close.
                Ui.Then(() => { answered = true; box.Finished = true; });
                box.Dialog();
                Assert.True(answered);
                // Lets the host form close at the end, since it is not disposed by a using block.
                refuse = false;
                form.Close();
            });
        }

        [Theory]
        [InlineData(MessageBoxButtonsCross.OK, "OK", "OK", DialogResultCross.OK)]
        [InlineData(MessageBoxButtonsCross.OKCancel, "Cancel", "OK Cancel", DialogResultCross.Cancel)]
        [InlineData(MessageBoxButtonsCross.YesNoCancel, "No", "Yes No Cancel", DialogResultCross.No)]
        [InlineData(MessageBoxButtonsCross.AbortRetryIgnore, "Ignore", "Abort Retry Ignore", DialogResultCross.Ignore)]
        public void InfoBoxShowsTheButtonsOfItsSetAndGivesThePressedOne(MessageBoxButtonsCross buttons, string press, string shown, DialogResultCross expected)
        {
            Ui.Run(() =>
            {
                var box = new InfoBox();
                using (Ui.Host(box))
                {
                    var texts = "";
                    // The look action runs before the click, while the modal box is still open. It
                    // joins the texts of all buttons in the order Ui.All finds them, and that
                    // string is compared with shown.
                    Ui.Then(Ui.Press(press, form => texts = string.Join(" ", Ui.All(form).OfType<Button>().Select(b => b.Text))));
                    Assert.Equal(expected, box.ShowInfo("Message", buttons, SystemIconsCross.Information, false));
                    Assert.Equal(shown, texts);
                }
            });
        }

        [Fact]
        public void InfoBoxAsksWhetherToGoOnWhenTheOperatorStopsAConfirmedMessage()
        {
            Ui.Run(() =>
            {
                var box = new InfoBox();
                using (Ui.Host(box))
                {
                    // Cancel, then "go on?" Yes shows the message again; Cancel, then No ends it.
                    Ui.Then(Ui.Press("Cancel"), Ui.Press("Yes"), Ui.Press("Cancel"), Ui.Press("No"));
                    // Unlike the theory above, the fourth argument is left at its default, and
                    // with it the test expects the go-on question after Cancel.
                    Assert.Equal(DialogResultCross.Cancel, box.ShowInfo("Message", MessageBoxButtonsCross.OKCancel, SystemIconsCross.Warning));
                    Ui.Then(Ui.Press("OK"));
                    Assert.Equal(DialogResultCross.OK, box.ShowInfo("Message", MessageBoxButtonsCross.OKCancel, SystemIconsCross.Warning));
                }
            });
        }

        [Fact]
        public void IPv4AddressControlShowsAndReadsTheFourParts()
        {
            Ui.Run(() =>
            {
                var control = new IPv4AddressControl();
                using (Ui.Host(control))
                {
                    // Sorting by name fixes which box holds which part; the test takes that order
                    // as first to fourth part.
                    var boxes = Ui.All(control).OfType<TextBox>().OrderBy(b => b.Name).ToArray();
                    control.Text = "192.168.1.20";
                    Assert.Equal(new[] { "192", "168", "1", "20" }, boxes.Select(b => b.Text));
                    // Text that is not an address is expected to leave the address that was set
                    // before unchanged.
                    control.Text = "not an address";
                    Assert.Equal(IPAddress.Parse("192.168.1.20"), control.IPAddress);
                    // An emptied part reads as 0 in Text.
                    boxes[1].Text = "";
                    Assert.Equal("192.0.1.20", control.Text);
                    // 256 is outside the 0 to 255 range of a part, so no IPAddress is expected.
                    boxes[3].Text = "256";
                    Assert.Null(control.IPAddress);
                }
            });
        }

        [Fact]
        public void ColorSelectionControlReportsANewColourAndKeepsItWhenThePickerIsCancelled()
        {
            Ui.Run(() =>
            {
                var control = new ColorSelectionControl();
                using (Ui.Host(control))
                {
                    var reported = new List<Color>();
                    control.ColorChanged += (sender, e) => reported.Add(e.Color);
                    // Setting Color reports Red once through ColorChanged.
                    control.Color = Color.Red;
                    // The step is retried on each tick until the picker window opens, and then
                    // cancels it. The click below opens the picker and waits until this happens.
                    Ui.Then(() =>
                    {
                        var picker = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                        Ui.Await(picker != null);
                        picker.DialogResult = DialogResult.Cancel;
                    });
                    Ui.All(control).OfType<Button>().Single().PerformClick();
                    Assert.Equal(Color.Red, control.Color);
                    // The cancelled picker must add no second report and must keep Red.
                    Assert.Equal(new[] { Color.Red }, reported);
                }
            });
        }

        [Fact]
        public void AssemblyInformationControlShowsOrHidesItsAdditionalPart()
        {
            Ui.Run(() =>
            {
                var control = new AssemblyInformationControl();
                using (Ui.Host(control))
                {
                    control.Dock = DockStyle.None;
                    control.SetTitle("Meter tool");
                    control.AdditionalInformationsAvailable = false;
                    Assert.False(control.AdditionalInformationsAvailable);
                    control.AdditionalInformationsAvailable = true;
                    Assert.True(control.AdditionalInformationsAvailable);
                    Assert.Contains(Ui.All(control).OfType<Label>(), l => l.Text == "Meter tool");
                }
            });
        }

        [Theory]
        [InlineData("A", 3, "name: 'A', value: 3")]
        [InlineData(null, 0, "name: '', value: 0")]
        public void CheckedComboBoxItemNamesItselfWithItsValue(string name, int value, string expected)
        {
            Assert.Equal(expected, new CheckedComboBoxItem(name, value).ToString());
        }

        [Fact]
        public void BackgroundProcedureControllerRunsAProcedureWithProgressUntilCancelled()
        {
            Ui.Run(() =>
            {
                var bar = new ProgressBar();
                var label = new Label();
                var panel = new Panel();
                panel.Controls.AddRange(new Control[] { bar, label });
                using (Ui.Host(panel))
                using (var controller = new BackgroundProcedureController(bar, label))
                {
                    var shown = "";
                    // Waits until the bar shows 40 and reads the label while the run is under way,
                    // then asks the procedure to stop.
                    Ui.Then(() => { Ui.Await(bar.Value == 40); shown = label.Text; controller.Stop(); });
                    controller.RunWithProgress(worker =>
                    {
                        worker.ReportProgress(40);
                        // The loop checks for cancellation every 50 ms, up to 200 times, so the
                        // procedure stops by itself after about 10 s. That is well within the 60 s
                        // Ui.Run allows.
                        for (var i = 0; i < 200 && !worker.CancellationPending; i++) Thread.Sleep(50);
                        return worker.CancellationPending ? "stopped" : "timed out";
                    }, "Working");
                    // After the run the bar is expected at 100 and the label cleared, even though
                    // the procedure reported only 40.
                    Assert.Equal(("Working", "stopped", 100, ""), (shown, controller.Result, bar.Value, label.Text));

                    controller.Run(() => 7, "Counting");
                    Assert.Equal(7, controller.Result);
                    // The exception from the procedure is expected to reach the caller with its
                    // message, and the label is expected to be cleared afterwards too.
                    var failure = Assert.Throws<InvalidOperationException>(() => controller.Run(() => throw new InvalidOperationException("broken"), "Failing"));
                    Assert.Equal(("broken", ""), (failure.Message, label.Text));
                }
            });
        }

        [Fact]
        public void StepProcessSessionUserInterfaceLogsAsksAndOffersTheCheckingVariants()
        {
            Ui.Run(() =>
            {
                var view = new StepProcessSessionUserInterface();
                using (Ui.Host(view))
                {
                    view.Log("Stage", Color.Green, true, true);
                    view.Log("done");
                    var log = Ui.All(view).OfType<RichTextBox>().Single();
                    // Removes any carriage returns so the comparison holds whichever line ending
                    // the box uses.
                    Assert.Equal("Stage\ndone\n", log.Text.Replace("\r", ""));

                    view.SetAvailableCheckingVariants(new List<KeyValuePair<string, bool>> { new("Quick", false), new("Full", true), new("Other", true) });
                    // "Full" is the first variant marked true, and the test expects it to be the
                    // one selected.
                    Assert.Equal("Full", view.GetSelectedCheckingVariantName());

                    // No step is queued, so an empty requirement must return OK without waiting
                    // for an answer.
                    Assert.Equal(DialogResultCross.OK, view.ShowRequirement(new Requirement(), false));
                    var message = "";
                    // The look action reads the last label before Cancel is pressed. "No" then
                    // answers the question that follows, so the call ends with Cancel.
                    Ui.Then(Ui.Press("Cancel", form => message = Ui.All(form).OfType<Label>().Last().Text), Ui.Press("No"));
                    Assert.Equal(DialogResultCross.Cancel, view.ShowRequirement(new Requirement("Connect the probe"), false));
                    Assert.EndsWith("Connect the probe", message);

                    var counted = 0;
                    // Run is expected to call the function exactly once before it returns.
                    view.Run(() => ++counted, "Once");
                    Assert.Equal(1, counted);
                }
            });
        }

        [Theory]
        [InlineData(DialogResult.OK, DialogResultCross.OK)]
        [InlineData(DialogResult.Cancel, DialogResultCross.Cancel)]
        [InlineData(DialogResult.Abort, DialogResultCross.Abort)]
        [InlineData(DialogResult.Retry, DialogResultCross.Retry)]
        [InlineData(DialogResult.Ignore, DialogResultCross.Ignore)]
        [InlineData(DialogResult.Yes, DialogResultCross.Yes)]
        [InlineData(DialogResult.No, DialogResultCross.No)]
        [InlineData(DialogResult.None, DialogResultCross.None)]
        public void DialogResultsConvertByNameBothWays(DialogResult result, DialogResultCross cross)
        {
            Assert.Equal(cross, WindowsFormsConverter.Convert(result));
            Assert.Equal(result, WindowsFormsConverter.Convert(cross));
        }

        [Fact]
        public void ChartDrawsEachSeriesInItsColourAndRefusesAnEmptyOne()
        {
            Ui.Run(() =>
            {
                var chart = new Chart { ChartType = ChartTypes.Column };
                using (var form = Ui.Host(chart))
                {
                    // An empty series is expected to be refused with ArgumentNullException.
                    Assert.Throws<ArgumentNullException>(() => chart.LoadValuesForChart("empty", new double[0]));
                    chart.LoadValuesForChart("U", new[] { 20.0, 70.0, 45.0 });
                    chart.LoadValuesForChart("I", new[] { 30.0, 60.0, 50.0 });
                    chart.DrawChart();
                    // Lets the chart paint before the screen is copied. The capture reads only
                    // what is actually drawn on the visible form.
                    Application.DoEvents();
                    var area = chart.RectangleToScreen(chart.ClientRectangle);
                    using (var shot = new Bitmap(area.Width, area.Height))
                    {
                        using (var graphics = Graphics.FromImage(shot)) graphics.CopyFromScreen(area.Location, Point.Empty, area.Size);
                        var colours = new HashSet<int>();
                        // Sampling every second pixel on both axes reads a quarter of the pixels.
                        // The test expects the series' red and blue to occupy more than a single
                        // pixel, so they are still found.
                        for (var x = 0; x < shot.Width; x += 2)
                            for (var y = 0; y < shot.Height; y += 2) colours.Add(shot.GetPixel(x, y).ToArgb());
                        Assert.Contains(Color.Red.ToArgb(), colours);
                        Assert.Contains(Color.Blue.ToArgb(), colours);
                    }
                }
            });
        }
    }
}
