using System.Drawing;
using Telbetor.ComponentModel;
using Telbetor.Data;
using Telbetor.Devices;
using Telbetor.Enums;
using Telbetor.Security;
using Telbetor.UI;

namespace Telbetor.Tests.Instruments
{
    /// <summary>
    /// The operator at the program's UI seam: answers each number prompt from a queue, confirms
    /// every message with OK, runs background work at once, and keeps what it was shown.
    /// </summary>
    internal sealed class OperatorDouble : IDeviceControllerUserInterface
    {
        private readonly Queue<double> m_Numbers;

        public OperatorDouble(params double[] numbers) => m_Numbers = new Queue<double>(numbers);

        public List<string> Shown { get; } = new List<string>();

        public DialogResultCross Answer { get; set; } = DialogResultCross.OK;

        public DialogResultCross ShowInfo(string info, MessageBoxButtonsCross buttons, SystemIconsCross icon, bool confirmation = true)
        {
            Shown.Add(info);
            return Answer;
        }

        public InputBoxResult SelectOne(string[] values, bool showCancel, string message, int defaultSelectIndex)
        {
            Shown.Add(message);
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
                result.DoubleValues.Add(m_Numbers.Count > 0 ? m_Numbers.Dequeue() : 0);
            }
            return result;
        }

        public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText) => Number(message);

        public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime) => Number(message);

        public UIModel<TEnumFlags> ReadUserInterface<TEnumFlags>((TEnumFlags, SymbolExpected, bool)[] expectedSymbols, string presetText) where TEnumFlags : struct, Enum
            => throw new NotSupportedException("no instrument here reads the display through the operator");

        public void DisplaySchema(Image image) => Shown.Add("schema");

        public void Run(BackgroundProcedure backgroundProcedure, string message) => backgroundProcedure();

        public void Run(BackgroundProcedure backgroundProcedure, BackgroundProcedureMessenger messenger) => backgroundProcedure();

        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, string message) => backgroundProcedure(new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true });

        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, BackgroundProcedureMessenger messenger) => RunWithProgress(backgroundProcedure, string.Empty);

        private InputBoxResult Number(string message)
        {
            Shown.Add(message);
            var value = m_Numbers.Count > 0 ? m_Numbers.Dequeue() : 0;
            return new InputBoxResult { DialogResult = Answer, DoubleValue = value, IntegerValue = (int)value, TextValue = value.ToString(System.Globalization.CultureInfo.InvariantCulture) };
        }
    }
}
