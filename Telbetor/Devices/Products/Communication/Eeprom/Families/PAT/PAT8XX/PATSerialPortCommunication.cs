/*
 * Supplies the EEPROM parameters of this device family to the serial-port communication base and
 * sends its relay, channel and generator commands. The properties fix the memory size at 1536
 * bytes, the serial number at address 3, big-endian value order and a 25-byte reply length for the
 * device-name request. InitCrcInfo returns a single checksum region descriptor. Each command
 * method asks FrameBuilder for its frame, sends it through CommunicateWithCrcConfirmation with
 * argument 3, and only then calls CheckConfirmation.
 */
using System.Collections.ObjectModel;
using Telbetor.Devices.Products;
using Telbetor.Devices.Products.Communication.Eeprom;
using Telbetor.Devices.Eeprom;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX
{
    public class PATSerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : PATFrameBuilder, new()
    {
        #region Константы и перечисления

        /// <summary>
        /// EepromSize returns this value widened to uint.
        /// </summary>
        internal static readonly ushort s_EEPROMSize = 1536;

        #endregion
        #region IDevice

        /// <summary>Размер доступной памяти</summary>
        public override uint EepromSize
        {
            get
            {
                return s_EEPROMSize;
            }
        }

        #endregion

        #region Члены IEepromDevice

        /// <summary>Получает адрес серийного номера.</summary>
        public override ushort SerialNumberAddress 
        {
            get 
            {
                return (ushort) 3;
            }
        }

        #endregion

        #region Члены DeviceSerialPort

        public override MemoryValueRepresentation MemoryValueRepresentation
        {
            get 
            {
                return MemoryValueRepresentation.BigEndian;
            }
        }


        protected override int ObtaintDeviceNameReceiveLength
        {
            get { return 25; }
        }

        #endregion

        #region Члены EepromDeviceSerialPortCommunication<TFrameBuilder>

        /// <summary>
        /// A new collection is built on each call, so a caller that modifies it does not affect
        /// later calls.
        /// </summary>
        public override Collection<CrcInfo> InitCrcInfo()
        {
            // В связи с особенностями работы процедуры Connection.CrcExists,
            // формат Флеша постоянно указывается как 2-байт, BigEndian
            return new Collection<CrcInfo>()
            {
                new CrcInfo(0x0000, 509, 510)
            };
        }

        #endregion

        internal void SetMeasureChannel( byte range, byte calibratedValue)
        {
            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateSetMeasureChannelFrame(range, calibratedValue),3);
            this.CheckConfirmation();
        }

        internal void SetHVGenerator( HVUISO voltage)
        {
            // The HVUISO value is cast to byte before reaching CreateSetHVGenerator, so only its
            // low byte ends up in the frame.
            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateSetHVGenerator((byte)voltage), 3);
            this.CheckConfirmation();
        }

        internal void SetRelay( byte calibratedValue)
        {
            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateSetRelayFrame(calibratedValue), 3);
            this.CheckConfirmation();
        }

        internal void SetOneTestRelay( byte relayNumber)
        {
            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateSetOneTestRelayFrame(relayNumber),3);
            this.CheckConfirmation();
        }

        internal void SetOff( byte calibratedValue)
        {
            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateSetOFF(calibratedValue), 3);
            this.CheckConfirmation();
        }
    }
}
