using System;
using System.Collections.Generic;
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
    /// The operator's side of a session (the program's user interface seam): records the messages
    /// shown and the background work run (at once); dialogs asking for input are not expected.
    /// </summary>
    internal sealed class Operator : IDeviceControllerUserInterface
    {
        public List<string> Messages { get; } = new List<string>();

        public DialogResultCross ShowInfo(string info, MessageBoxButtonsCross buttons, SystemIconsCross icon, bool confirmation = true)
        {
            Messages.Add(info);
            return DialogResultCross.OK;
        }

        public List<string> Work { get; } = new List<string>();

        public void Run(BackgroundProcedure backgroundProcedure, string message)
        {
            Work.Add(message);
            backgroundProcedure();
        }

        public void Run(BackgroundProcedure backgroundProcedure, BackgroundProcedureMessenger messenger) => backgroundProcedure();

        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, string message) => backgroundProcedure(null);

        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, BackgroundProcedureMessenger messenger) => backgroundProcedure(null);

        public void DisplaySchema(Image image) { }

        public InputBoxResult SelectOne(string[] values, bool showCancel, string message, int defaultSelectIndex) => throw new NotSupportedException();

        public InputBoxResult GetString(ValidateString stringValidationRule, ValidateChar charValidationRule, bool showCancel, string message, string invalidDataText, int maxLength) => throw new NotSupportedException();

        public InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText) => throw new NotSupportedException();

        public InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime) => throw new NotSupportedException();

        public InputBoxResult GetDoubles(IncomparablePair<string, ValidateDecimal>[] decimalEntryParameters, bool showCancel, string message, string invalidDataText) => throw new NotSupportedException();

        public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText) => throw new NotSupportedException();

        public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime) => throw new NotSupportedException();

        public UIModel<TEnumFlags> ReadUserInterface<TEnumFlags>((TEnumFlags, SymbolExpected, bool)[] expectedSymbols, string presetText) where TEnumFlags : struct, Enum => throw new NotSupportedException();
    }
}
