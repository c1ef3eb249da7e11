using Telbetor.Devices.Communication;
using Telbetor.Security;
using System;
using System.IO;

namespace Telbetor.Devices.Specialized.Testers.TesterPx
{
    /// <summary>
    /// Builds the request frames of the tester fixture: a command letter, the command data and a
    /// two-byte CRC (low byte first) over everything before it. Replies carry no header, only the
    /// data followed by the CRC.
    /// </summary>
    public class TesterPxTesterFrameBuilder : DeviceCommunicationFrameBuilder
    {
        internal byte[] CreateIdentificationFrame() => CreateFrame((byte)'V');

        internal byte[] CreateClearAllFrame() => CreateFrame((byte)'C');

        internal byte[] CreateSetStateFrame(byte address, byte numberPort, bool state) => CreateFrame((byte)'S', address, numberPort, ToByte(state));

        internal byte[] CreateGetStateFrame(byte address, byte numberPort) => CreateFrame((byte)'G', address, numberPort);

        internal byte[] CreateSetSupplyFrame(byte number, bool state) => CreateFrame((byte)'P', number, ToByte(state));

        internal byte[] CreateSetVoltmeterFrame(byte setting) => CreateFrame((byte)'U', setting);

        internal byte[] CreateSetOscilloscopeFrame(byte setting) => CreateFrame((byte)'O', setting);

        internal byte[] CreateSetSwitchFrame(byte setting, bool state) => CreateFrame((byte)'W', setting, ToByte(state));

        internal byte[] CreateSet2_5VadjVoltageFrame(byte setting) => CreateFrame((byte)'A', setting);

        internal byte[] CreateSetFlashingLedsFrame(byte setting) => CreateFrame((byte)'F', setting);

        internal byte[] CreateReadFlashingLedsFrame() => CreateFrame((byte)'f');

        /// <summary>
        /// Carries the whole parameter array (30 slots of 8 bytes).
        /// </summary>
        internal byte[] CreateSendTestParamatersFrame(byte[] array)
        {
            var data = new byte[array.Length + 1];
            data[0] = (byte)'T';
            Array.Copy(array, 0, data, 1, array.Length);
            return CreateFrame(data);
        }

        internal byte[] CreateReceiveTestParamatersFrame() => CreateFrame((byte)'t');

        internal byte[] CreateReceiveLastTestResultsFrame() => CreateFrame((byte)'R');

        internal byte[] CreateStartStopTestFrame(bool start) => CreateFrame((byte)'X', ToByte(start));

        internal byte[] CreateGetSerialNumberFrame() => CreateFrame((byte)'m', (byte)'s', (byte)'g');

        /// <summary>
        /// Only the first six characters are sent, each cut to its low byte.
        /// </summary>
        internal byte[] CreateSetSerialNumberFrame(string serialNumber)
        {
            var data = new byte[9];
            data[0] = (byte)'m';
            data[1] = (byte)'s';
            data[2] = (byte)'s';
            for (var i = 0; i < 6; i++)
                data[3 + i] = (byte)serialNumber[i];
            return CreateFrame(data);
        }

        internal byte[] CreateGetVoltageFrame(byte voltages) => CreateFrame((byte)'M', voltages);

        internal byte[] CreateGetCoeffFrame(byte canal) => CreateFrame((byte)'k', canal);

        /// <summary>
        /// The coefficients travel as two 4-byte floats, the form in which they are read back.
        /// </summary>
        internal byte[] CreateSetCoeffFrame(byte canal, double coeffA, double coeffB)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write((byte)'K');
            writer.Write(canal);
            writer.Write((float)coeffA);
            writer.Write((float)coeffB);
            return CreateFrame(stream.ToArray());
        }

        private static byte ToByte(bool value) => value ? (byte)1 : (byte)0;

        private static byte[] CreateFrame(params byte[] data)
        {
            var frame = new byte[data.Length + 2];
            Array.Copy(data, frame, data.Length);
            return StandardCrcHelper.AppendCrc(frame);
        }
    }
}
