/*
 * Sends PAT10 device commands over a serial port. Each method asks the frame builder for a request
 * frame, exchanges it through the base class, and then either checks the confirmation or reads a
 * result from the received frame. Most commands expect an answer carrying a CRC; resetting timers,
 * resetting settings and the calibration-mode check use the exchange without CRC and a one-byte
 * answer. The read steps use the base class's last received frame, so each one must follow its own
 * exchange before another command runs. Fixed device facts are supplied as overrides of the base
 * class: EEPROM size, serial number address, byte order, name length, timeout and CRC blocks.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;
using Telbetor.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Threading;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10
{
    /// <summary>
    /// Device communication PAT10 over SerialPort
    /// </summary>
    public class PAT10SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : PAT10FrameBuilder, new()
    {
        /// <summary>
        /// 32 * 1024 = 32768 bytes, which fits in a ushort (maximum 65535) and is widened to uint
        /// by EepromSize.
        /// </summary>
        internal static readonly ushort s_EEPROMSize = 32 * 1024;
        public override uint EepromSize
        {
            get
            {
                return s_EEPROMSize;
            }
        }

        public override ushort SerialNumberAddress { get { return 0x01E4; } }
        public override MemoryValueRepresentation MemoryValueRepresentation
        {
            get
            {
                // Multi-byte values in device memory are stored least significant byte first.
                return MemoryValueRepresentation.LsbToMsb;
            }
        }
        protected override int ObtaintDeviceNameReceiveLength
        {
            get { return 16; }
        }
        protected override uint ReadTotalTimeoutConstant
        {
            get
            {
                // Default read timeout for most commands; measurements pass 3000, the RCD
                // generator 1500, ReadSettings 1000 and GetStatusInfo 500 instead.
                return 300;
            }
        }

        /// <summary>
        /// Returns a new collection on every call, with one CrcInfo built from 0, 0x01FD and
        /// 0x01FE.
        /// </summary>
        public override Collection<CrcInfo> InitCrcInfo()
        {
            return new Collection<CrcInfo>
            {
                new CrcInfo(0, 0x01FD, 0x01FE)
            };
        }

        #region Device commans

        internal void SetRelay(byte relayId, bool state)
        {
            // The expected answer length comes from GetFrameReceiveLength for a one-byte payload,
            // and CheckConfirmation then tests what this exchange received.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRelayFrame(relayId, state), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal void ClearAll()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateClearAllFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal float CheckMeasure(byte channel)
        {
            // The answer is a four-byte payload read back as a single-precision float, with ten
            // times the default timeout.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckMeasureFrame(channel), 3000, GetFrameReceiveLength(4));
            return ExtractReceivedSingle();
        }

        internal float VoltageNoScaleMeasure(byte channel)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureNoScaleFrame(channel), 3000, GetFrameReceiveLength(4));
            return ExtractReceivedSingle();
        }

        internal void ResetDiagnosticTimers()
        {
            // No CRC is expected and only one byte is read, and the answer is not checked here.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateResetDiagnosticTimersFrame(), 1);
        }

        internal void ResetSettings()
        {
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateResetAllSetupFrame(), 1);
        }

        internal float SetRcdGenerator(byte current)
        {
            // Unlike the other generator commands, this one returns a four-byte float measured by
            // the device rather than a confirmation.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRcdGeneratorFrame(current), 1500, GetFrameReceiveLength(4));
            return ExtractReceivedSingle();
        }

        internal void SetRisoGenerator(byte voltage)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRisoGeneratorFrame(voltage), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal void SetRpe200maRpe10aGenerator()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRpe200maRpe10aGeneratorFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal void SetIsubGenerator()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetIsubGeneratorFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal void ResetAllGenerators()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateResetAllGeneratorsFrame(), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal byte[] ReadTestParameters(TestTypeEnum testType)
        {
            // 166 is passed as the raw answer length instead of going through
            // GetFrameReceiveLength. The first 166 bytes are then copied into a new array, so the
            // caller's data survives later exchanges. ConstrainedCopy throws if the received frame
            // is shorter than that.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadTestParametersFrame(testType), ReadTotalTimeoutConstant, 166);
            byte[] retVal = new Byte[166];
            Array.ConstrainedCopy(GetReceivedFrame, 0, retVal, 0, 166);
            return retVal;
        }

        internal void WriteTestParameters(byte[] testArray)
        {
            // Three raw bytes are expected, one answer byte plus its CRC, matching the description
            // given for the upgrade orders.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteTestParametersFrame(testArray), ReadTotalTimeoutConstant, 3);
            CheckConfirmation();
        }

        internal byte[] ReadSettings()
        {
            // Here 134 is a payload length passed through GetFrameReceiveLength, and exactly 134
            // bytes are copied out.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadSettingsFrame(), 1000, GetFrameReceiveLength(134));
            byte[] retVal = new Byte[134];
            Array.ConstrainedCopy(GetReceivedFrame, 0, retVal, 0, 134);
            return retVal;
        }

        internal void WriteSettings(byte[] testArray)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteSettingsFrame(testArray), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal virtual byte[] GetStatusInfo()
        {
            // Virtual, so a derived device can change how status is requested; 16 payload bytes
            // are returned as a copy.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetStatusInfoFrame(), 500, GetFrameReceiveLength(16));
            byte[] retVal = new Byte[16];
            Array.ConstrainedCopy(GetReceivedFrame, 0, retVal, 0, 16);
            return retVal;
        }

        internal void SetFunctionKey(FunctionTypeEnum function, KeysOrderEnum key)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetFunctionKeyFrame(function, key), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal void WriteNextCalibrationDateInSec(uint dateInSec)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteNextDateCalibrationInSec(dateInSec), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
            CheckConfirmation();
        }

        internal uint ReadNextCalibrationDateInSec()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadNextDateCalibrationInSec(), ReadTotalTimeoutConstant, GetFrameReceiveLength(4));
            // The four-byte answer is read back as an unsigned count of seconds.
            return ExtractReceivedUint();
        }

        /// <summary>
        /// The page comes with its CRC, so the record returned is the page length less the CRC.
        /// </summary>
        internal byte[] ReadMeasureMemoryPage(byte bank, byte cell, int pageLength)
        {
            // pageLength is the full received length including the CRC; with pageLength 130 and a
            // CrcLength of 2, 128 bytes are returned. A pageLength below CrcLength gives a
            // negative array size and throws.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadMeasureMemoryPageFrame(bank, cell), ReadTotalTimeoutConstant, pageLength);
            byte[] retVal = new Byte[pageLength - CrcLength];
            Array.ConstrainedCopy(GetReceivedFrame, 0, retVal, 0, retVal.Length);
            return retVal;
        }

        /// <summary>
        /// The upgrade orders (the PAT-86 ones) are confirmed like WriteTestParameters: an answer
        /// byte and its CRC. The erase is confirmed with the boot-mode answer.
        /// </summary>
        public virtual void UpgradeEraseMemoryEnterCalibrationMode()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeEraseMemoryEnterCalibrationModeFrame(), ReadTotalTimeoutConstant, 3);
            // The erase is the only order here checked against a specific answer code,
            // PatUpgradeAnswerCodes.Success; the other upgrade orders use the default confirmation
            // check.
            CheckConfirmation((byte)PAT86.Enums.PatUpgradeAnswerCodes.Success);
        }

        public virtual void UpgradeSendPage(ushort pageNumber, byte[] page)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendPageFrame(pageNumber, page), ReadTotalTimeoutConstant, 3);
            // Each page goes out with its number in its own exchange and is confirmed before the
            // method returns.
            CheckConfirmation();
        }

        public virtual void UpgradeSendCrcAndComplete(ushort crc)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendCrcAndCompleteFrame(crc), ReadTotalTimeoutConstant, 3);
            CheckConfirmation();
        }

        internal virtual void ClearMemory()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateClearMemoryFrame(), ReadTotalTimeoutConstant, 3);
            CheckConfirmation();
        }

        internal bool CheckCalibrationMode()
        {
            try
            {
                // The fixed one-second pause comes before every check, so each call takes at least
                // a second.
                Thread.Sleep(1000);
                CommunicateWithoutCrcConfirmation(FrameBuilder.CreateCheckCalibrationModeFrame(), 1);
                CheckConfirmation();
            }
            catch (AnswerIncorrectException)
            {
                // Only AnswerIncorrectException is turned into false; any other failure from the
                // exchange, such as a timeout, still propagates to the caller.
                return false;
            }
            return true;
        }

        #endregion
    }
}
