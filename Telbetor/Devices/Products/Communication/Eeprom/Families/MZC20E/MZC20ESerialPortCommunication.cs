/*
 * Supplies the MZC20E memory layout (size, serial number address, byte order, CRC block) through
 * overrides and adds three exchanges that the MZC20E controller forwards to. Each exchange builds
 * a frame with FrameBuilder, sends it and waits for a reply of fixed length before decoding. The
 * measurement calls expect a 6-byte reply confirmed by CRC.
 */
using System.Collections.ObjectModel;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E;
using RangeEnum = Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E.Enums.RangeEnum;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E
{
    /// <summary>
    /// Serial exchange for MZC20E: 32768-byte memory, serial number at 0x0064, CRC over
    /// 0x0000..0x007D stored at 0x007E.
    /// </summary>
    public class MZC20ESerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MZC20EFrameBuilder, new()
    {
        #region Приватные константы

        /// <summary>
        /// 32768 fits a ushort (maximum 65535); EepromSize widens it to uint.
        /// </summary>
        internal static readonly ushort s_EEPROMSize = 32768;

        #endregion

        #region Переопределённые свойства

        public override uint EepromSize
        {
            get { return s_EEPROMSize; }
        }

        public override ushort SerialNumberAddress => 0x0064;

        public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;

        /// <summary>
        /// The device name reply is expected to be 17 bytes long here, against 18 for MZC305.
        /// </summary>
        protected override int ObtaintDeviceNameReceiveLength => 17;

        #endregion

        #region Переопределённые методы

        public override Collection<CrcInfo> InitCrcInfo()
        {
            // The one block spans 126 bytes, 0x0000 to 0x007D, and its CRC is stored right after
            // it.
            return new Collection<CrcInfo>
            {
                new CrcInfo(0x0000, 0x007D, 0x007E)
            };
        }

        #endregion

        #region Internal методы

        internal float MeasureScaled(RangeEnum range)
        {
            // The 6-byte reply carries a single-precision value, taken by ExtractReceivedSingle.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureScaled((byte)range), 6);
            return ExtractReceivedSingle();
        }

        internal float MeasureNoScaled(RangeEnum range)
        {
            // The enum is cast to the single byte the frame carries; only the frame differs from
            // MeasureScaled.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureNoScaled((byte)range), 6);
            return ExtractReceivedSingle();
        }

        internal void ResetDiagnosticTimers()
        {
            // Only a one-byte confirmation is awaited; its contents are not checked here.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateResetDiagnosticTimersFrame(), 1);
        }

        #endregion
    }
}
