// Stand-in for the TaskDialog API of System.Windows.Forms (TaskDialog, TaskDialogPage,
// TaskDialogButton, TaskDialogButtonCollection, TaskDialogIcon), which exists from .NET 5 on and is
// absent from .NET Framework 4.8. Only the members the project calls exist; ShowDialog shows the page
// in a plain modal form and returns the button that closed it.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms
{
    public sealed class TaskDialogIcon
    {
        private TaskDialogIcon(Icon icon)
        {
            Icon = icon;
        }

        public static TaskDialogIcon None { get; } = new TaskDialogIcon(null);
        public static TaskDialogIcon Information { get; } = new TaskDialogIcon(SystemIcons.Information);
        public static TaskDialogIcon Warning { get; } = new TaskDialogIcon(SystemIcons.Warning);
        public static TaskDialogIcon Error { get; } = new TaskDialogIcon(SystemIcons.Error);
        public static TaskDialogIcon Shield { get; } = new TaskDialogIcon(SystemIcons.Shield);

        internal Icon Icon { get; }
    }

    public class TaskDialogButton
    {
        public TaskDialogButton()
        {
        }

        public TaskDialogButton(string text, bool enabled = true, bool allowCloseDialog = true)
        {
            Text = text;
            Enabled = enabled;
            AllowCloseDialog = allowCloseDialog;
        }

        public string Text { get; set; }

        public bool Enabled { get; set; } = true;

        public bool AllowCloseDialog { get; set; } = true;

        public object Tag { get; set; }
    }

    public class TaskDialogButtonCollection : Collection<TaskDialogButton>
    {
    }

    public class TaskDialogPage
    {
        public string Caption { get; set; }

        public string Heading { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// This stub never reads the value, and its form always grows to fit its contents. In .NET,
        /// this property decides whether the content sets the width of the task dialog.
        /// </summary>
        public bool SizeToContent { get; set; }

        public TaskDialogIcon Icon { get; set; }

        public TaskDialogButtonCollection Buttons { get; set; } = new TaskDialogButtonCollection();

        public TaskDialogButton DefaultButton { get; set; }
    }

    public static class TaskDialog
    {
        /// <summary>
        /// Shows the page modally; closing the window without a button gives a button without a Tag.
        /// </summary>
        public static TaskDialogButton ShowDialog(TaskDialogPage page)
        {
            var pressed = new TaskDialogButton();
            using (var form = new Form { Text = page.Caption, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false,
                       StartPosition = FormStartPosition.CenterScreen, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, ShowInTaskbar = false })
            {
                var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill, Padding = new Padding(10) };
                layout.Controls.Add(new PictureBox { Image = page.Icon?.Icon?.ToBitmap(), Size = new Size(40, 40), SizeMode = PictureBoxSizeMode.CenterImage }, 0, 0);
                // The heading and the text share one label and one font here, with a blank line
                // between them. .NET shows the heading as a larger main instruction above the
                // text.
                layout.Controls.Add(new Label { Text = page.Heading + Environment.NewLine + Environment.NewLine + page.Text, AutoSize = true, MaximumSize = new Size(500, 0) }, 1, 0);
                var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
                foreach (var button in page.Buttons)
                {
                    var control = new Button { Text = button.Text, Enabled = button.Enabled, AutoSize = true };
                    control.Click += (sender, e) => { pressed = button; if (button.AllowCloseDialog) form.Close(); };
                    buttons.Controls.Add(control);
                    if (button == page.DefaultButton) form.AcceptButton = control;
                }
                layout.Controls.Add(buttons, 1, 1);
                form.Controls.Add(layout);
                form.ShowDialog();
            }
            return pressed;
        }
    }
}
