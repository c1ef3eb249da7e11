/*
 * Builds command frames for the measuring board on top of ElvaLixFrameBuilder. Each method fills a
 * short command array and passes it to ResultFrameCreator; the node and receiver addresses come
 * from the overrides here. A command is a leading ASCII letter followed by its arguments: an
 * interface code and six MAC bytes for 'M', a digit for the 'K' resets, and a page number for 'U'.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard
{
    using System;

    public class MIC2511MeasBoardFrameBuilder : ElvaLixFrameBuilder
    {
        public byte[] CreateSetAddressMacFrame(MacAddressInterfaceEnum typeInterface, string macAddress)
        {
            // Validates and upper-cases the address first. Bytes are then parsed as hex pairs at
            // offsets 0, 3, 6, 9, 12 and 15, so "0a:1b:2c:3d:4e:5f" gives 0x0A, 0x1B and so on.
            CheckMacAddress(ref macAddress);

            var cmd = new byte[8];
            cmd[0] = (byte)'M';
            cmd[1] = MacAddressInterfaceDecoder(typeInterface);
            cmd[2] = Convert.ToByte(macAddress.Substring(0, 2), 16);
            cmd[3] = Convert.ToByte(macAddress.Substring(3, 2), 16);
            cmd[4] = Convert.ToByte(macAddress.Substring(6, 2), 16);
            cmd[5] = Convert.ToByte(macAddress.Substring(9, 2), 16);
            cmd[6] = Convert.ToByte(macAddress.Substring(12, 2), 16);
            cmd[7] = Convert.ToByte(macAddress.Substring(15, 2), 16);

            return ResultFrameCreator(cmd);
        }

        protected override byte IBProtocolNodeOwnAddress => 0x01;
        protected override byte IBProtocolReceiverAddress => 0x03;

        /// <summary>
        /// Takes the address by ref, so the caller's string comes back upper-cased. Only the hex
        /// digits are checked; every third character (index 2, 5, 8, ...) is skipped, so any
        /// separator passes, as in "AA-BB.CC:DD EE/FF".
        /// </summary>
        public void CheckMacAddress(ref string macAddress)
        {
            if (macAddress.Length != 17)
                throw new ArgumentOutOfRangeException(
                    "Incorrect address MAC length. " + macAddress.Length + " insted of " + 17 + "." +
                    Environment.NewLine + "Adres: " + macAddress);

            macAddress = macAddress.ToUpper();

            for (int i = 0; i < macAddress.Length; i++)
            {
                if (i % 3 >= 2) continue;
                if (macAddress[i] < '0' || macAddress[i] > '9')
                {
                    if (macAddress[i] < 'A' || macAddress[i] > 'F')
                    {
                        throw new ArgumentOutOfRangeException("Incorrect address MAC char. Index: " + i + " Char: " +
                                                              macAddress[i] + Environment.NewLine + "Adres: " +
                                                              macAddress);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the interface to the code byte placed after 'M': LAN 0, WiFi 1, USB 2. Bluetooth
        /// and any other value throw NotImplementedException.
        /// </summary>
        private byte MacAddressInterfaceDecoder(MacAddressInterfaceEnum typeInterface)
        {
            switch (typeInterface)
            {
                case MacAddressInterfaceEnum.LAN:
                    return 0;
                case MacAddressInterfaceEnum.Bluetooth:
                    throw new NotImplementedException();
                case MacAddressInterfaceEnum.WiFi:
                    return 1;
                case MacAddressInterfaceEnum.USB:
                    return 2;

                default: throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// The four 'K' commands differ only in their second byte, which is an ASCII digit, not a
        /// binary value. They are virtual, so a derived builder can replace them.
        /// </summary>
        public virtual byte[] CreateResetDiagnosticTimersFrame()
        {
            var cmd = new byte[2];
            cmd[0] = (byte)'K';
            cmd[1] = (byte)'1';
            return ResultFrameCreator(cmd);
        }

        public virtual byte[] CreateResetAllSetupFrame()
        {
            var cmd = new byte[2];
            cmd[0] = (byte)'K';
            cmd[1] = (byte)'2';
            return ResultFrameCreator(cmd);
        }

        public virtual byte[] CreateResetSetupSettingsFrame()
        {
            var cmd = new byte[2];
            cmd[0] = (byte)'K';
            cmd[1] = (byte)'7';
            return ResultFrameCreator(cmd);
        }

        public virtual byte[] CreateClearMemoryFrame()
        {
            var cmd = new byte[2];
            cmd[0] = (byte)'K';
            cmd[1] = (byte)'8';
            return ResultFrameCreator(cmd);
        }
    
        public byte[] CreateGetSetupFrame(byte page)
        {
            var cmd = new byte[2];
            cmd[0] = (byte)'U';
            // The page goes out as a raw byte, unlike the ASCII digits of the 'K' commands, so
            // page 1 is 0x01, not '1'.
            cmd[1] = page;
            return ResultFrameCreator(cmd);
        }
    }
}
