using Telbetor.Devices.Communication;
using Telbetor.Security;

namespace Telbetor.Devices.Specialized.HelmholzDriver.STMHelmholzDriver
{
    // Драйвер Гельмгольца
    public class STMHelmholzDriverFrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// Создание фрейма идентфикации
        /// </summary>
        /// <returns></returns>
        internal byte[] CreateIdentificationFrame()
        {
            // The identification command is three bytes followed by the CRC appended by
            // StandardCrcHelper.
            return StandardCrcHelper.AppendCrc(new byte[] { 0x56, 0x00, 0x00 });
        }

        /// <summary>
        /// Создание фрейма установки состояния реле
        /// </summary>
        /// <param name="relayNumber"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        internal byte[] CreateSetRelayStateFrame(int relayNumber, bool state)
        {
            // The relay number and state are sent as ASCII digits. For example, relay 2 on becomes
            // 0x50 '2' '1', then two zero bytes, then the CRC. Relay numbers above 9 produce
            // non-digit characters.
            return StandardCrcHelper.AppendCrc(new byte[] { 0x50, (byte)(relayNumber + 0x30), (byte)(state ? 0x31 : 0x30), 0x00, 0x00 });
        }
    }
}
