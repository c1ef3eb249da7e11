using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Telbetor.Tests.Sessions
{
    /// <summary> The dialog tests share one window system: they run one after another. </summary>
    [CollectionDefinition("sessions-ui", DisableParallelization = true)]
    public class UiCollection
    {
    }

    /// <summary>
    /// The operator at the screen: runs a test body on its own UI thread and answers what the
    /// program waits for (a dialog loop or a modal window) from a timer on that thread.
    /// </summary>
    internal static class Ui
    {
        public static void Run(Action body)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new ThreadContext());
                try { body(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "the UI body did not end");
            if (failure != null) throw new TargetInvocationException(failure);
        }

        /// <summary>
        /// Each step runs on its own timer tick, in order, while the program waits; a step that
        /// calls Await on something not there yet is tried again on the next tick.
        /// </summary>
        public static void Then(params Action[] steps)
        {
            var queue = new Queue<Action>(steps);
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                if (queue.Count == 0) { timer.Stop(); timer.Dispose(); return; }
                try { queue.Peek()(); queue.Dequeue(); }
                catch (NotYetException) { }
            };
            timer.Start();
        }

        public static void Await(bool ready)
        {
            if (!ready) throw new NotYetException();
        }

        /// <summary> Presses the button with this text in the modal window shown last. </summary>
        public static Action Press(string text, Action<Form> look = null) => () =>
        {
            var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            Await(form != null);
            look?.Invoke(form);
            All(form).OfType<Button>().First(b => b.Text == text).PerformClick();
        };

        /// <summary>
        /// Hands background completions to this thread's message loop, as the window system's own
        /// context does (Mono's posts to the first UI thread of the process only, so it is not
        /// installed).
        /// </summary>
        private sealed class ThreadContext : SynchronizationContext
        {
            private readonly Control m_Marshal = new Control();

            public ThreadContext() => _ = m_Marshal.Handle;

            public override void Post(SendOrPostCallback d, object state) => m_Marshal.BeginInvoke(d, state);

            public override void Send(SendOrPostCallback d, object state) => m_Marshal.Invoke(d, state);

            public override SynchronizationContext CreateCopy() => this;
        }

        private sealed class NotYetException : Exception
        {
        }

        public static Form Host(Control control)
        {
            var form = new Form { Width = 700, Height = 500 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        public static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }
}
