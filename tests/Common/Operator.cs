/*
 * Stands in for the program's user interface in tests, with every dialog going through Show: it
 * records the text, or throws when Quiet is set, so an unexpected dialog stops the code under test
 * at once. Number prompts draw from one queue filled by the constructor, in the order the code
 * under test asks, and each answer is returned as a double, a truncated int and invariant-culture
 * text. Background procedures run synchronously on the calling thread, so their effects are
 * visible as soon as Run returns. Every dialog result comes from the one settable Answer.
 */
using System.Drawing;
using Telbetor.ComponentModel;
using Telbetor.Data;
using Telbetor.Devices;
using Telbetor.Enums;
using Telbetor.Security;
using Telbetor.UI;

namespace Telbetor.Tests
{
    /// <summary>
    /// The operator's side of a session (the program's user interface seam): answers each number
    /// prompt from a queue (0 once it is empty) and every message with Answer, runs background work
    /// at once, and records what it was shown and the work it ran. A quiet operator expects to be
    /// shown nothing: anything shown fails the test at once.
    /// </summary>
    internal sealed class Operator : IDeviceControllerUserInterface
    {
        /// <summary>
        /// Shared by Number and GetDoubles in call order: Operator(1, 2, 3) answering GetDoubles
        /// with two entries gives DoubleValue 1 for the prompt, then DoubleValues [2, 3].
        /// </summary>
        private readonly Queue<double> m_Numbers;

        public Operator(params double[] numbers) => m_Numbers = new Queue<double>(numbers);

        public List<string> Messages { get; } = new List<string>();

        public List<string> Work { get; } = new List<string>();

        /// <summary>
        /// Returned by every message, selection and number prompt, so changing it makes the code
        /// under test see each dialog closed the same way.
        /// </summary>
        public DialogResultCross Answer { get; set; } = DialogResultCross.OK;

        public bool Quiet { get; set; }

        public DialogResultCross ShowInfo(string info, MessageBoxButtonsCross buttons, SystemIconsCross icon, bool confirmation = true)
        {
            Show(info);
            return Answer;
        }

        public void Run(BackgroundProcedure backgroundProcedure, string message)
        {
            // Recorded before the procedure runs, so the message is listed even when the procedure
            // throws.
            Work.Add(message);
            backgroundProcedure();
        }

        /// <summary>
        /// This overload records nothing in Work.
        /// </summary>
        public void Run(BackgroundProcedure backgroundProcedure, BackgroundProcedureMessenger messenger) => backgroundProcedure();

        /// <summary>
        /// The worker is never started; it only carries the progress and cancellation flags, and
        /// the procedure runs on the calling thread.
        /// </summary>
        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, string message) => backgroundProcedure(new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true });

        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, BackgroundProcedureMessenger messenger) => RunWithProgress(backgroundProcedure, string.Empty);

        public void DisplaySchema(Image image) => Show("schema");

        public InputBoxResult SelectOne(string[] values, bool showCancel, string message, int defaultSelectIndex)
        {
            Show(message);
            // Always answers with the first value and index 0, whatever defaultSelectIndex is; an
            // empty values array throws IndexOutOfRangeException.
            return new InputBoxResult { DialogResult = Answer, IntegerValue = 0, TextValue = values[0] };
        }

        public InputBoxResult GetString(ValidateString stringValidationRule, ValidateChar charValidationRule, bool showCancel, string message, string invalidDataText, int maxLength) => Number(message);

        public InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText) => Number(message);

        public InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime) => Number(message);

        public InputBoxResult GetDoubles(IncomparablePair<string, ValidateDecimal>[] decimalEntryParameters, bool showCancel, string message, string invalidDataText)
        {
            var result = Number(message);
            foreach (var unused in decimalEntryParameters)
            {
                // One more queued number per entry, with 0 once the queue is empty.
                result.DoubleValues.Add(m_Numbers.Count > 0 ? m_Numbers.Dequeue() : 0);
            }
            return result;
        }

        public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText) => Number(message);

        public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime) => Number(message);

        public UIModel<TEnumFlags> ReadUserInterface<TEnumFlags>((TEnumFlags, SymbolExpected, bool)[] expectedSymbols, string presetText) where TEnumFlags : struct, Enum
            => throw new NotSupportedException("no instrument here reads the display through the operator");

        private void Show(string message)
        {
            if (Quiet)
            {
                // The dialog text becomes the exception message, so the failing test names the
                // prompt it did not expect.
                throw new InvalidOperationException(message);
            }
            Messages.Add(message);
        }

        private InputBoxResult Number(string message)
        {
            Show(message);
            var value = m_Numbers.Count > 0 ? m_Numbers.Dequeue() : 0;
            // IntegerValue truncates toward zero: 2.7 gives 2 and -2.7 gives -2.
            return new InputBoxResult { DialogResult = Answer, DoubleValue = value, IntegerValue = (int)value, TextValue = value.ToString(System.Globalization.CultureInfo.InvariantCulture) };
        }
    }
}
