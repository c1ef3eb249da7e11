/*
 * Builds command frames for the device as byte arrays, each starting with an ASCII command letter
 * followed by its parameters, with multi-byte integers written low byte first. Every Create method
 * passes its raw frame through ResultFrameCreator, which overrides the PAT10 builder's version.
 * ResultFrameCreator keeps the command letter at the front, inserts a two-byte total length,
 * shifts the parameters after it, leaves two zero bytes at the end and then lets StandardCrcHelper
 * append the CRC. The last command letter framed is kept in OrderType, so a caller that needs it
 * must read it before building the next frame. A MAC address string is checked and uppercased by
 * CheckMacAddress before its hex pairs are parsed.
 */
using System;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    public class PAT86FrameBuilder : PAT10FrameBuilder
    {
        /// <summary>
        /// Written only by ResultFrameCreator and overwritten on every framed command.
        /// </summary>
        public byte OrderType { get; set; }

        /// <summary>
        /// Example: the raw frame {'T', 5} has length 2, so the result has length 6 and holds 'T',
        /// 6, 0, 5, 0, 0 before AppendCrc runs. The length field therefore counts the two trailing
        /// zero bytes but is computed before the CRC is added, and only its low 16 bits are kept.
        /// </summary>
        public override byte[] ResultFrameCreator(byte[] frame)
        {
            var result = new byte[frame.Length + 4];
            OrderType = result[0] = frame[0];
            result[1] = (byte)(result.Length & 0xFF);
            result[2] = (byte)((result.Length >> 8) & 0xFF);
            // A one-byte frame has no parameters to copy, so bytes 3 and 4 stay zero.
            if (frame.Length > 1)
                Array.Copy(frame, 1, result, 3, frame.Length - 1);
            return StandardCrcHelper.AppendCrc(result);
        }

        //rozkazy czytania i zapisu
        public byte[] CreateGetDebugStatusFrame()
        {
            var frame = new byte[1];
            frame[0] = (byte)'c';
            return ResultFrameCreator(frame);
        }

        public byte[] CreateGetTestCountFrame()
        {
            var frame = new byte[1];
            frame[0] = (byte)'C';
            return ResultFrameCreator(frame);
        }

        public byte[] CreateGetTestParameterFrame(byte indexOfTest)
        {
            var frame = new byte[2];
            frame[0] = (byte)'T';
            frame[1] = indexOfTest;
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// The fourth byte is always sent as zero.
        /// </summary>
        public byte[] CreateCheckRelayFrame(byte relayId)
        {
            var frame = new byte[4];
            frame[0] = (byte)'p';
            frame[1] = (byte)'r';
            frame[2] = relayId;
            frame[3] = 0;
            return ResultFrameCreator(frame);
        }

        public byte[] CreateSetRpe200mAGeneratorFrame()
        {
            var frame = new byte[3];
            frame[0] = (byte)'G';
            frame[1] = (byte)'p';
            frame[2] = 0;
            return ResultFrameCreator(frame);
        }
        public byte[] CreateSetRpe200mASmallGeneratorFrame()
        {
            var frame = new byte[3];
            frame[0] = (byte)'G';
            frame[1] = (byte)'b';
            frame[2] = 0;
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// The float's four bytes are copied in the machine byte order returned by BitConverter,
        /// not shifted by hand like the integer fields.
        /// </summary>
        public byte[] CreateSetRpe25AGeneratorFrame(float pwmValue)
        {
            var frame = new byte[6];
            frame[0] = (byte)'W';
            frame[1] = (byte)'R';
            Array.Copy(BitConverter.GetBytes(pwmValue), 0, frame, 2, 4);
            return ResultFrameCreator(frame);
        }

        public byte[] CreateSetWelderGeneratorFrame(float pwmValue)
        {
            var frame = new byte[6];
            frame[0] = (byte)'W';
            frame[1] = (byte)'W';
            Array.Copy(BitConverter.GetBytes(pwmValue), 0, frame, 2, 4);
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// Any shape not listed falls back to the letter used for RcdSinPositive, so an unexpected
        /// enum value still yields a frame.
        /// </summary>
        internal byte[] CreateSetRcdGeneratorFrame(float current, RcdShape rcdShape)
        {
            var frame = new byte[6];
            frame[0] = (byte)'W';
            frame[1] = rcdShape switch
            {
                RcdShape.RcdSinPositive => (byte)'r',
                RcdShape.RcdSinNegative => (byte)'k',
                RcdShape.RcdHalfSinPositive => (byte)'l',
                RcdShape.RcdHalfSinNegative => (byte)'m',
                _ => (byte)'r'
            };
            Array.Copy(BitConverter.GetBytes(current), 0, frame, 2, 4);
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// Same layout as the RCD frame but with its own letter set, and again any unlisted shape
        /// falls back to the sine-positive letter.
        /// </summary>
        internal byte[] CreateSetPrcdGeneratorFrame(float current, RcdShape rcdShape)
        {
            var frame = new byte[6];
            frame[0] = (byte)'W';
            frame[1] = rcdShape switch
            {
                RcdShape.RcdSinPositive => (byte)'p',
                RcdShape.RcdSinNegative => (byte)'h',
                RcdShape.RcdHalfSinPositive => (byte)'i',
                RcdShape.RcdHalfSinNegative => (byte)'j',
                _ => (byte)'p'
            };
            Array.Copy(BitConverter.GetBytes(current), 0, frame, 2, 4);
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// The flag is sent as a byte of 1 for true and 0 for false.
        /// </summary>
        public byte[] CreateSetStateFrame(byte stateId, bool state)
        {
            var frame = new byte[4];
            frame[0] = (byte)'p';
            frame[1] = (byte)'S';
            frame[2] = stateId;
            frame[3] = (byte)(state ? 1 : 0);
            return ResultFrameCreator(frame);
        }

        public byte[] CreateCheckStateFrame(byte stateId)
        {
            var frame = new byte[4];
            frame[0] = (byte)'p';
            frame[1] = (byte)'s';
            frame[2] = stateId;
            frame[3] = 0;
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// Only the low 16 bits of measurementType are sent, low byte first; for example 0x1234
        /// becomes 0x34, 0x12.
        /// </summary>
        public byte[] CreateFakeMeasurementReadFrame(int measurementType)
        {
            var frame = new byte[3];
            frame[0] = (byte)'f';
            frame[1] = (byte)(measurementType & 0xFF);
            frame[2] = (byte)((measurementType >> 8) & 0xFF);
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// Uses the same two-byte type field as the read frame, then places the float at offsets 3
        /// to 6.
        /// </summary>
        public byte[] CreateFakeMeasurementWriteFrame(int measurementType, float measValue)
        {
            var frame = new byte[7];
            var bytes = BitConverter.GetBytes(measValue);
            frame[0] = (byte)'F';
            frame[1] = (byte)(measurementType & 0xFF);
            frame[2] = (byte)((measurementType >> 8) & 0xFF);
            bytes.CopyTo(frame, 3);
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// Layout after 'y': four ushorts at offsets 1 to 8, the uint at 9 to 12, then three
        /// ushorts at 13 to 18, for 19 bytes in all.
        /// </summary>
        public byte[] CreateWriteErrorsToFakeDeviceFrame(
            ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags,
            ushort statusFlags, ushort batteryState, ushort warnings)
        {
            var frame = new byte[19];
            frame[0] = (byte)'y';
            frame[1] = (byte)(programError & 0xFF);
            frame[2] = (byte)((programError >> 8) & 0xFF);
            frame[3] = (byte)(systemErrors & 0xFF);
            frame[4] = (byte)((systemErrors >> 8) & 0xFF);
            frame[5] = (byte)(chargingErrors & 0xFF);
            frame[6] = (byte)((chargingErrors >> 8) & 0xFF);
            frame[7] = (byte)(chargingFlags & 0xFF);
            frame[8] = (byte)((chargingFlags >> 8) & 0xFF);
            // resultsFlags goes through BitConverter, so its byte order is the machine's rather
            // than the fixed low-first order of the fields around it.
            Array.Copy(BitConverter.GetBytes(resultsFlags), 0, frame, 9, 4);
            frame[13] = (byte)(statusFlags & 0xFF);
            frame[14] = (byte)((statusFlags >> 8) & 0xFF);
            frame[15] = (byte)(batteryState & 0xFF);
            frame[16] = (byte)((batteryState >> 8) & 0xFF);
            frame[17] = (byte)(warnings & 0xFF);
            frame[18] = (byte)((warnings >> 8) & 0xFF);

            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// The raw frame grows with testParameters.Frame; a 10-byte Frame gives a 12-byte raw frame
        /// and a length field of 16.
        /// </summary>
        public byte[] CreateSetEventFrame(Event eventPat, TestParameters testParameters)
        {
            var bytes = testParameters.Frame;
            var frame = new byte[2 + bytes.Length];
            frame[0] = (byte)'E';
            frame[1] = (byte)eventPat;
            Array.Copy(bytes, 0, frame, 2, bytes.Length);
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// The ushort is sent low byte first; for example 8000 (0x1F40) becomes 0x40, 0x1F.
        /// </summary>
        public byte[] CreateSetNextCalibrationTimeFrame(ushort daysFrom2000)
        {
            var frame = new byte[3];
            frame[0] = (byte)'n';
            frame[1] = (byte)(daysFrom2000 & 0xFF);
            frame[2] = (byte)((daysFrom2000 >> 8) & 0xFF);
            return ResultFrameCreator(frame);
        }

        public byte[] CreateGetSetupFrame()
        {
            var frame = new byte[1];
            frame[0] = (byte)'U';
            return ResultFrameCreator(frame);
        }

        public byte[] CreateGetHarmonicsFrame(HarmonicsType harmonic)
        {
            var frame = new byte[2];
            frame[0] = (byte)'H';
            frame[1] = (byte)harmonic;
            return ResultFrameCreator(frame);
        }

        public byte[] CreateGetEmcAdditionalValuesFrame()
        {
            var frame = new byte[1];
            frame[0] = (byte)'^';
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// After the check, hex pairs are parsed at offsets 0, 3, 6, 9, 12 and 15, and the
        /// characters between them are never read, so both "AA:BB:…" and "AA-BB-…" work. Lowercase
        /// input is accepted because CheckMacAddress writes back an uppercase copy through ref.
        /// </summary>
        public byte[] CreateSetAddressMacFrame(MacAddressInterfaceEnum typeInterface, string macAddress)
        {
            CheckMacAddress(ref macAddress);
            var frame = new byte[8];
            frame[0] = (byte)'M';
            frame[1] = (byte)typeInterface;
            frame[2] = Convert.ToByte(macAddress.Substring(0, 2), 16);
            frame[3] = Convert.ToByte(macAddress.Substring(3, 2), 16);
            frame[4] = Convert.ToByte(macAddress.Substring(6, 2), 16);
            frame[5] = Convert.ToByte(macAddress.Substring(9, 2), 16);
            frame[6] = Convert.ToByte(macAddress.Substring(12, 2), 16);
            frame[7] = Convert.ToByte(macAddress.Substring(15, 2), 16);
            return ResultFrameCreator(frame);
        }

        public byte[] CreateGetAddressMacFrame(MacAddressInterfaceEnum typeInterface)
        {
            var frame = new byte[2];
            frame[0] = (byte)'m';
            frame[1] = (byte)typeInterface;
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// The string must be exactly 17 characters long, or ArgumentOutOfRangeException is thrown.
        /// Because it is passed by ref, the caller's variable is replaced with its uppercase form
        /// before the characters are checked.
        /// </summary>
        public void CheckMacAddress(ref string macAddress)
        {
            if (macAddress.Length != 17)
                throw new ArgumentOutOfRangeException("Incorrect address MAC length. " + macAddress.Length + " insted of " + 17 + "." + Environment.NewLine + "Adres: " + macAddress);
            macAddress = macAddress.ToUpper();
            for (var i = 0; i < macAddress.Length; i++)
            {
                // i % 3 equals 2 at indexes 2, 5, 8, 11 and 14, the separator positions, and those
                // are skipped; every other character must be 0 to 9 or A to F.
                if ((i % 3) >= 2) continue;
                if (macAddress[i] >= '0' && macAddress[i] <= '9') continue;
                if (macAddress[i] >= 'A' && macAddress[i] <= 'F') continue;
                throw new ArgumentOutOfRangeException("Incorrect address MAC char. Index: " + i + " Char: " + macAddress[i] + Environment.NewLine + "Adres: " + macAddress);
            }
        }

        /// <summary>
        /// Virtual, so a derived builder can send a different command pair for the reset.
        /// </summary>
        public virtual byte[] CreateResetSetupSettingsFrame()
        {
            var frame = new byte[2];
            frame[0] = (byte)'K';
            frame[1] = (byte)'7';
            return ResultFrameCreator(frame);
        }


        /// <summary>
        /// Has the same two-byte low-first day field as CreateSetNextCalibrationTimeFrame and
        /// differs only in its command letter; it is virtual so a derived builder can override it.
        /// </summary>
        public virtual byte[] CreateSetLastCalibrationTimeFrame(ushort daysFrom2000)
        {
            var frame = new byte[3];
            frame[0] = (byte)'l';
            frame[1] = (byte)(daysFrom2000 & 0xFF);
            frame[2] = (byte)((daysFrom2000 >> 8) & 0xFF);
            return ResultFrameCreator(frame);
        }
    }
}
