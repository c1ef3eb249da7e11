/*
 * Implements MRU-family orders on the serial link. Most methods ask the frame builder for a frame,
 * exchange it through the inherited Communicate helpers, and then either check the confirmation or
 * extract a float from the reply. Set and upgrade orders use the CRC-confirmed exchange followed
 * by CheckConfirmation, and measurements use the same exchange and read back a single. The
 * reset-all, Bluetooth-name and memory-clear orders use the exchange without CRC confirmation but
 * still check afterwards, while ResetDiagnosticTimers checks nothing. Measurement ranges get
 * integration-time flags ORed in first. The class also fixes the EEPROM size, serial-number
 * address, value byte order and CRC entry for the family.
 */
using System;
using System.Collections.ObjectModel;

using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU
{
    public class MRUSerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
                        where TFrameBuilder : MRUFrameBuilder, new()
    {
        /// <summary>
        /// Read timeout passed only to the two upgrade orders; it is virtual, so a derived device
        /// can replace the 2500.
        /// </summary>
        protected virtual uint UpgradeReadTotalTimeout { get { return 2500; } }

        /// <summary>
        /// Each closed generic type gets its own copy of this static, all holding 0x8000 (32768),
        /// which EepromSize reports.
        /// </summary>
        internal static readonly ushort s_EEPROMSize = 0x8000;

        public override uint EepromSize { get { return s_EEPROMSize; } }

        public override ushort SerialNumberAddress { get { return 0x1E4; } }

        public override MemoryValueRepresentation MemoryValueRepresentation { get { return MemoryValueRepresentation.BigEndian; } }

        protected override int ObtaintDeviceNameReceiveLength { get { return 16; } }

        // Initial CRC calculation.
        public override Collection<CrcInfo> InitCrcInfo()
        {
            return new Collection<CrcInfo> { new CrcInfo(0x0000, 0x1FD, 0x1FE) };
        }

        internal void SetGenerator(FrequencyEnum frequency, VoltageEnum voltage)
        {
            // Frequency and voltage go into the frame as their byte values; the relay orders below
            // follow the same exchange-then-CheckConfirmation pattern.
            CommunicateWithCrcConfirmation(FrameBuilder.CreatSetGenerator((byte)frequency, (byte)voltage), 3);
            CheckConfirmation();
        }

        internal void SetRelay(byte relayId, bool state)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRelay(relayId, state), 3);
            CheckConfirmation();
        }

        internal void UnSetAllRelay()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateUnSetAllRelay(), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// Extended (0xC0) sets bits 7 and 6 while standard (0x80) sets bit 7 only, so the extended
        /// flag includes the standard bit.
        /// </summary>
        private static readonly byte standardIntegrationTimeFlag = 0x80;
        private static readonly byte extendedIntegrationTimeFlag = 0xC0;

        /// <summary>
        /// Range 0x05 becomes 0xC5 for extended, 0x85 for standard and stays 0x05 for none. Because
        /// this is an OR, bits already set in range are kept. Any other enum value throws
        /// ArgumentOutOfRangeException before a frame is built.
        /// </summary>
        private byte setRangeBasedOnIntegrationType(byte range, IntegrationTypeEnum integrationType)
        {
            switch (integrationType)
            {
                case IntegrationTypeEnum.ExtendedIntegrationTime:
                    range |= extendedIntegrationTimeFlag; break;
                case IntegrationTypeEnum.StandardIntegrationTime:
                    range |= standardIntegrationTimeFlag; break;
                case IntegrationTypeEnum.NoneIntegration:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("integrationType");
            }
            return range;
        }

        internal void MeasureScaled(byte range, IntegrationTypeEnum integrationType, out float measuredValue)
        {
            // The flagged range replaces the caller's byte only inside this method, since byte is
            // passed by value.
            range = setRangeBasedOnIntegrationType(range, integrationType);

            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureScaled(range), 6);
            // The out value is whatever ExtractReceivedSingle returns from this reply; the measure
            // orders pass 6 to the exchange where the set orders pass 3.
            measuredValue = ExtractReceivedSingle();
        }

        internal void MeasureNoScaled(byte range, IntegrationTypeEnum integrationType, out float measuredValue)
        {
            range = setRangeBasedOnIntegrationType(range, integrationType);

            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureNoScaled(range), 6);
            measuredValue = ExtractReceivedSingle();
        }

        internal float MeasureLowBatt()
        {
            // Takes no parameters; MRUSerialController reports this reading as its supply value.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureLowBatt(), 6);
            return ExtractReceivedSingle();
        }

        internal float MeasureCharger()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureCharger(), 6);
            return ExtractReceivedSingle();
        }

        internal void ResetDiagnosticTimers()
        {
            // Sent without CRC confirmation and with no CheckConfirmation afterwards, so this
            // method checks nothing about success.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateResetDiagnosticTimersFrame(), 0x1);
        }

        public string ObtainDeviceType()
        {
            // Returns an empty string without any device exchange.
            return string.Empty;
        }

        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            // Passes UpgradeReadTotalTimeout to the exchange, unlike the set and measure orders,
            // and then checks the confirmation.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendCrcAndCompleteFrame(crc), UpgradeReadTotalTimeout, 3);
            CheckConfirmation();
        }

        public void UpgradeSendPage(ushort pageNumber, byte[] page)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendPageFrame(pageNumber, page), UpgradeReadTotalTimeout, 3);
            CheckConfirmation();
        }

        internal void ResetAllSetup()
        {
            // Passes the inherited ReadTotalTimeoutConstant explicitly and uses the exchange
            // without CRC confirmation, yet still calls CheckConfirmation. BluetoothUpdateName and
            // ClearMenory follow the same pattern.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateResetAllSetupFrame(), ReadTotalTimeoutConstant, 1);
            CheckConfirmation();
        }

        internal void BluetoothUpdateName()
        {
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateBluetoothUpdateNameFrame(), ReadTotalTimeoutConstant, 1);
            CheckConfirmation();
        }

        internal void ClearMenory()
        {
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateClearMenoryFrame(), ReadTotalTimeoutConstant, 1);
            CheckConfirmation();
        }
    }
}
