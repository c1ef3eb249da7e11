using System.Drawing;
using Stubs.Devices;
using Telbetor.ComponentModel;
using Telbetor.Data;
using Telbetor.Devices;
using Telbetor.Enums;
using Telbetor.Security;
using Telbetor.UI;
using Xunit;

namespace Telbetor.Tests.MPI
{
    /// <summary>
    /// A meter stand-in on its own socat line, and the meter joined as the program joins it: the
    /// device applies its settings (builds its chosen controller), the controller gets the line's
    /// port name, then OpenAccess with an operator that runs background work at once.
    /// </summary>
    internal sealed class MpiLine : IDisposable
    {
        private readonly PtyPair m_Pair = new PtyPair();
        private DeviceController m_Controller;

        public MpiLine(SerialDevice standIn)
        {
            StandIn = standIn.Start(m_Pair.PortB);
        }

        public SerialDevice StandIn { get; }

        /// <summary>
        /// The requests the stand-in took, once there are at least the given number (it records a
        /// request just after answering it, so the last one may come in a moment after its answer).
        /// </summary>
        public List<byte[]> Requests(int atLeast)
        {
            for (var i = 0; i < 200 && StandIn.Requests.Count < atLeast; i++)
            {
                Thread.Sleep(10);
            }
            lock (StandIn.Requests)
            {
                return StandIn.Requests.ToList();
            }
        }

        public T Join<T>(T device, bool open = true) where T : ControlledDevice
        {
            Assert.True(device.ApplySettings());
            m_Controller = device.Controller;
            ((SerialPortDeviceControllerSettings)m_Controller.ControllerSettings).PortName = m_Pair.PortA;
            if (open)
            {
                Assert.True(m_Controller.OpenAccess(new Operator()));
            }
            return device;
        }

        public void Dispose()
        {
            m_Controller?.CloseAccess(null);
            StandIn.Dispose();
            m_Pair.Dispose();
        }

        /// <summary> The operator's seam: background work runs at once; nothing else is asked of it. </summary>
        private sealed class Operator : IDeviceControllerUserInterface
        {
            public DialogResultCross ShowInfo(string info, MessageBoxButtonsCross buttons, SystemIconsCross icon, bool confirmation = true) => throw new InvalidOperationException(info);

            public InputBoxResult SelectOne(string[] values, bool showCancel, string message, int defaultSelectIndex) => throw new NotSupportedException();

            public InputBoxResult GetString(ValidateString stringValidationRule, ValidateChar charValidationRule, bool showCancel, string message, string invalidDataText, int maxLength) => throw new NotSupportedException();

            public InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText) => throw new NotSupportedException();

            public InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime) => throw new NotSupportedException();

            public InputBoxResult GetDoubles(IncomparablePair<string, ValidateDecimal>[] decimalEntryParameters, bool showCancel, string message, string invalidDataText) => throw new NotSupportedException();

            public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText) => throw new NotSupportedException();

            public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime) => throw new NotSupportedException();

            public UIModel<TEnumFlags> ReadUserInterface<TEnumFlags>((TEnumFlags, SymbolExpected, bool)[] expectedSymbols, string presetText) where TEnumFlags : struct, Enum => throw new NotSupportedException();

            public void DisplaySchema(Image image) => throw new NotSupportedException();

            public void Run(BackgroundProcedure backgroundProcedure, string message) => backgroundProcedure();

            public void Run(BackgroundProcedure backgroundProcedure, BackgroundProcedureMessenger messenger) => backgroundProcedure();

            public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, string message) => backgroundProcedure(new System.ComponentModel.BackgroundWorker());

            public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, BackgroundProcedureMessenger messenger) => backgroundProcedure(new System.ComponentModel.BackgroundWorker());
        }
    }
}
