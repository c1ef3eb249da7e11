/*
 * Turns a hex-text firmware file for a PAT86 meter into an encrypted file, or decrypts such a file
 * and flashes it through the IUpgrade device interface. DecodeFile parses the plain text into a
 * memory image to check device names and meter type, then writes every input byte XORed with a
 * keystream. Upgrade reads that kind of file by XORing each byte again with a fresh keystream
 * built from the same key, so the two ends stay aligned. It then rebuilds the flash image, masks
 * it, erases the device, sends the image page by page and finishes with a CRC.
 * UpgradeFinalFirmware checks the controller before Upgrade and can wait afterwards for the meter
 * to answer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    public class PAT86Upgrade
    {
        private readonly IUpgrade _upgrade;
        /// <summary>
        /// Percentage written only by Upgrade: 0 at the start, 5 once the file is open, 10 after
        /// parsing, then rising towards 100 as pages are sent, 95 before the CRC and 100 at the
        /// end.
        /// </summary>
        public decimal Progress { private set; get; }

        public PAT86Upgrade(IUpgrade upgrade)
        {
            this._upgrade = upgrade;
        }

        /// <summary>
        /// Tests only the tenth character (index 9), so a name shorter than ten characters throws
        /// IndexOutOfRangeException rather than returning false.
        /// </summary>
        public static bool CheckBootloaderMode(string deviceName)
        {
            return deviceName[9] == 'B';
        }

        #region PublicMethods

        public string GetFirmwareFileName()
        {
            return _upgrade.GetFirmwareFileName(string.Empty);
        }

        /// <summary>
        /// Uses the device's start and end addresses; a null or empty outputFileName is replaced
        /// with the generated path, and the caller sees that path through ref.
        /// </summary>
        public void DecodeFile(FileStream inFile, ref string outputFileName)
        {
            DecodeFile(_upgrade.GetFirmwarePositionStart(), _upgrade.GetFirmwarePositionEnd(), inFile, ref outputFileName);
        }

        //bieżący plik ze wsadem
        public void UpgradeFinalFirmware()
        {
            UpgradeFinalFirmware(string.Empty);
        }

        /// <summary>
        /// Throws the controller's own test message if the pre-check fails. An empty filePath makes
        /// Path.Combine return the bare file name, which then resolves against the current working
        /// directory.
        /// </summary>
        public void UpgradeFinalFirmware(string filePath)
        {
            ControllerTestResult result = _upgrade.TestOpenedController();

            if (!result.TestResult)
            {
                throw new Exception(result.TestMessage);
            }

            string deviceType = _upgrade.ObtainDeviceType();
            Upgrade(_upgrade.GetFirmwarePositionStart(), _upgrade.GetFirmwarePositionEnd(),
                _upgrade.GetUpgradePacketLength(), Path.Combine(filePath, _upgrade.GetFirmwareFileName(deviceType)));

            if (_upgrade.CheckCommunicationAfterUpgrade())
            {
                Stopwatch stopWatch = Stopwatch.StartNew();
                // The limit is counted from the stopwatch start, so it includes the initial delay;
                // for example, 45 gives 45000 ms in total.
                int timeout = _upgrade.GetTimeToStartAfterUpdate() * 1000;
                Thread.Sleep(_upgrade.GetTimeToDelayStartAfterUpdate() * 1000);
                // Polls discovery back to back with no pause until it succeeds or the limit
                // passes, then throws TimeoutException.
                while (_upgrade.ObtainDeviceDiscoveryParameters().OperationResult == false)
                {
                    if (stopWatch.ElapsedMilliseconds > timeout)
                        throw new TimeoutException("Miernik nie wystartował w czasie " + timeout + "ms. Błąd");
                }
            }

            Thread.Sleep(1000);
        }

        #endregion

        #region PrivateMethods

        // Aktualizacja wewnętrznego programu mikrokontrolera
        // flashFileNameWithPath - nazwa pliku ze wsadem (lub ze ścieżką)
        private void Upgrade(uint firmwarePositionStart, uint firmwarePositionEnd, ushort packetLength,
            string flashFileNameWithPath)
        {
            // Image size in bytes, taken as end minus start; for example, 0x24000 - 0x6000 =
            // 0x1E000 (122880).
            uint programFlashLength = firmwarePositionEnd - firmwarePositionStart;
            FileStream myFileStream = null;

            byte[] flashWsad = new byte[programFlashLength];

            CodingRc4
                enkod =
                    new CodingRc4(_upgrade.GetUpgradeKeyValueRC4(), _upgrade.GetUpgradeRC4IndexRandomValue1(),
                        _upgrade.GetUpgradeRC4IndexRandomValue2());

            int currentLineAddress;

            uint currentProgramFlashAddress = 0;

            this.Progress = 0;

            byte oStringWorker, iStringWorker;
            bool startDecoding = false;
            //otwórz plik z oprogramowaniem
            myFileStream = File.OpenRead(flashFileNameWithPath);
            Progress = 5;

            // deszyfrowanie pliku
            oStringWorker = 0;
            // Stops at end of file or once the write position passes the image length; the check
            // at the end of parsing rejects the second case.
            while ((myFileStream.Position < myFileStream.Length) && currentProgramFlashAddress <= programFlashLength)
            {
                // Each file byte consumes exactly one keystream byte, including the address digits
                // and the second nibble read below, so decryption stays in step with the file
                // position.
                oStringWorker = (byte) (myFileStream.ReadByte() ^ enkod.Output());
                // Spaces, CR and LF are skipped, but they still advance the keystream.
                if (oStringWorker != 0x20 && oStringWorker != _upgrade.GetFlashContentCharCR() &&
                    oStringWorker != _upgrade.GetFlashContentCharLF())
                {
                    if (oStringWorker == '@')
                    {
                        oStringWorker = (byte) (myFileStream.ReadByte() ^ enkod.Output());
                        // The four hex digits after '@' are packed one nibble at a time into an
                        // address; for example, "@6100" gives 0x6100.
                        currentLineAddress = UpgradeHelper.AsciiToNumber(oStringWorker);
                        currentLineAddress <<= 4;
                        oStringWorker = (byte) (myFileStream.ReadByte() ^ enkod.Output());
                        currentLineAddress |= UpgradeHelper.AsciiToNumber(oStringWorker);
                        currentLineAddress <<= 4;
                        oStringWorker = (byte) (myFileStream.ReadByte() ^ enkod.Output());
                        currentLineAddress |= UpgradeHelper.AsciiToNumber(oStringWorker);
                        currentLineAddress <<= 4;
                        oStringWorker = (byte) (myFileStream.ReadByte() ^ enkod.Output());
                        currentLineAddress |= UpgradeHelper.AsciiToNumber(oStringWorker);

                        //jesli tak to ustaw flage i startuj dekodowanie danych
                        if (!startDecoding)
                        {
                            // Address blocks below the start are ignored. The first block at or
                            // above the start becomes index 0, with no padding for any offset
                            // above the start.
                            if (currentLineAddress >= firmwarePositionStart)
                            {
                                startDecoding = true;
                                currentProgramFlashAddress = 0;
                            }
                        }
                        else
                        {
                            //ustaw wskaznik na nowa pozycje
                            currentLineAddress -= (int) firmwarePositionStart;
                            // Later blocks are made relative to the start, and any gap is filled
                            // with the default value; for example, at position 0x80, a block
                            // "@6100" with start 0x6000 pads indices 0x80 to 0xFF.
                            while (currentProgramFlashAddress < currentLineAddress)
                            {
                                flashWsad[currentProgramFlashAddress++] = _upgrade.GetFlashContentCharDefaultValue();
                            }
                        }
                    }
                    else if ((oStringWorker >= '0' && oStringWorker <= '9') ||
                             (oStringWorker >= 'A' && oStringWorker <= 'F') ||
                             (oStringWorker >= 'a' && oStringWorker <= 'f'))
                    {
                        if (startDecoding)
                        {
                            // Two hex characters form one byte, high nibble first; hex data seen
                            // before decoding starts is dropped, and its second character is not
                            // read.
                            iStringWorker = UpgradeHelper.AsciiToNumber(oStringWorker);
                            iStringWorker <<= 4;
                            oStringWorker = (byte) (myFileStream.ReadByte() ^ enkod.Output());
                            iStringWorker |= UpgradeHelper.AsciiToNumber(oStringWorker);
                            flashWsad[currentProgramFlashAddress++] = iStringWorker;
                        }
                    }
                    else
                    {
                        // Any other character ends parsing, and it stays in oStringWorker for the
                        // check below.
                        break;
                    }
                }
            }

            // Parsing must have ended on byte 0x71 within the image length; running out of file
            // without that terminator also lands here.
            if (oStringWorker != 0x71 || currentProgramFlashAddress > programFlashLength)
            {
                throw new Exception("mFileError_");
            }

            Progress = 10;
            myFileStream.Close();
            // The device is erased only after the whole file has parsed, so a bad file leaves the
            // device memory untouched.
            _upgrade.UpgradeEraseMemoryEnterCalibrationMode();
            enkod = new CodingRc4(_upgrade.GetUpgradeKeyValueRC4(), _upgrade.GetUpgradeRC4IndexRandomValue1(),
                _upgrade.GetUpgradeRC4IndexRandomValue2());
            byte[] constMaskaBytes = _upgrade.GetUpgradeKeyXor();
            // The mask repeats every 16 bytes (iCounter & 0xf); for example, byte 17 uses mask[1].
            // Bytes equal to 0xff or to the inverted mask byte are left unchanged.
            for (int iCounter = 0; iCounter < programFlashLength; iCounter++)
            {
                if (flashWsad[iCounter] != 0xff && flashWsad[iCounter] != (byte) ~constMaskaBytes[iCounter & 0xf])
                {
                    flashWsad[iCounter] = (byte) (flashWsad[iCounter] ^ constMaskaBytes[iCounter & 0xf]);
                }
            }

            // Waits 2.5 s after the erase command before asking whether the device is in
            // bootloader mode.
            Thread.Sleep(2500);
            if (_upgrade.CheckBootloaderMode() == false)
            {
                throw new UnauthorizedAccessException(
                    "Miernik nie przeszedł w tryb bootloadera. Prawdopodobnie nie posiada bootloadera.");
            }

            // Each page copies a full packetLength bytes, so the image length must be a multiple
            // of packetLength; 122880 / 256 gives pages 0 to 479.
            for (ushort iCounter = 0; (iCounter * packetLength) < programFlashLength; iCounter++)
            {
                // Maps pages onto 10–100 %. For example, page 240 of 480 gives 10 +
                // 240*256*90/122880 = 55.
                Progress = (decimal) (10 + (iCounter * packetLength * 90) / programFlashLength);

                byte[] dataBytes = new byte[packetLength];
                Array.Copy(flashWsad, iCounter * packetLength, dataBytes, 0, dataBytes.Length);
                _upgrade.UpgradeSendPage(iCounter, dataBytes);
            }

            Progress = 95;
            // The CRC covers the whole masked image, gap padding included.
            ushort CRC = UpgradeHelper.CalculateCRC(flashWsad, programFlashLength);
            _upgrade.UpgradeSendCrcAndComplete(CRC);
            Progress = 100;
        }

        // deszyfrowanie wsadu
        private void DecodeFile(uint beginAdd, uint endAdd, FileStream inFile, ref string outputFileName)
        {
            // Length of the device's firmware area; the buffer below is three times this size.
            uint programFlashLength = endAdd - beginAdd;

            //tablica na wsad
            byte[] flashWsad;
            try
            {
                // If the buffer allocation throws, the input is closed and the failure is reported
                // as AccessViolationException.
                flashWsad = new byte[3*programFlashLength];
            }
            catch (Exception exception)
            {
                inFile.Close();
                throw new AccessViolationException("Zbyt duży plik");
            }

            //nad  skij generacja kodu dekodujacego
            CodingRc4
                enkod =
                    new CodingRc4(_upgrade.GetUpgradeKeyValueRC4(), _upgrade.GetUpgradeRC4IndexRandomValue1(),
                        _upgrade.GetUpgradeRC4IndexRandomValue2());
            FileStream outFile;

            // zmienne pomocnicze
            bool flagaProgram = false;
            byte currentDataValue;
            uint currentPositionInFlashWsad = 0;
            // deszyfrowanie pliku
            while (inFile.Position < inFile.Length && (currentPositionInFlashWsad <= programFlashLength))
            {
                try
                {
                    byte oStringWorker = (byte) inFile.ReadByte();
                    if (oStringWorker != 0x20 && oStringWorker != _upgrade.GetFlashContentCharCR() &&
                        oStringWorker != _upgrade.GetFlashContentCharLF())
                    {
                        if (oStringWorker == '@')
                        {
                            oStringWorker = (byte) inFile.ReadByte();
                            int currentAddress = UpgradeHelper.AsciiToNumber(oStringWorker);
                            currentAddress <<= 4;
                            oStringWorker = (byte) inFile.ReadByte();
                            currentAddress |= UpgradeHelper.AsciiToNumber(oStringWorker);
                            currentAddress <<= 4;
                            oStringWorker = (byte) inFile.ReadByte();
                            currentAddress |= UpgradeHelper.AsciiToNumber(oStringWorker);
                            currentAddress <<= 4;
                            oStringWorker = (byte) inFile.ReadByte();
                            currentAddress |= UpgradeHelper.AsciiToNumber(oStringWorker);

                            if (!flagaProgram)
                            {
                                if (currentAddress >= beginAdd)
                                {
                                    flagaProgram = true;
                                    currentPositionInFlashWsad = 0;
                                }
                            }
                            else
                            {
                                currentAddress -= (int) beginAdd;
                                while (currentPositionInFlashWsad < currentAddress)
                                {
                                    flashWsad[currentPositionInFlashWsad++] = _upgrade.GetFlashContentCharDefaultValue();
                                }
                            }
                        }
                        else if ((oStringWorker >= '0' && oStringWorker <= '9') ||
                                 (oStringWorker >= 'A' && oStringWorker <= 'F') ||
                                 (oStringWorker >= 'a' && oStringWorker <= 'f'))
                        {
                            if (flagaProgram)
                            {
                                currentDataValue = UpgradeHelper.AsciiToNumber(oStringWorker);
                                currentDataValue <<= 4;
                                oStringWorker = (byte) inFile.ReadByte();
                                currentDataValue |= UpgradeHelper.AsciiToNumber(oStringWorker);
                                flashWsad[currentPositionInFlashWsad++] = currentDataValue;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                catch
                {
                    inFile.Close();
                    throw new Exception("Problem z szyfrowaniem");
                }
            }

            //testy wsadu
            bool correctTest = false;
            List<string> deviceNames = _upgrade.GetDeviceName();
            // The whole buffer is decoded as UTF-8 text, including the unused tail, so device
            // names and types can be matched inside the firmware bytes.
            string firmwareContent = Encoding.UTF8.GetString(flashWsad);
            foreach (string name in deviceNames)
            {
                // Each device name is used as a regular expression, so any regex metacharacters in
                // it act as pattern syntax.
                Regex reg = new Regex(name);
                Match match = reg.Match(firmwareContent);
                correctTest |= match.Success;
            }

            //test typu miernika (jesli to wymagane)
            var type = string.Empty;
            if (_upgrade.GetFirmwareVerificationType() != FirmwareVerificationType.No)
            {
                string verificatedObject;
                // FilePathName matches types against the input file's path, and FileContain
                // matches them against the decoded image; any other mode throws
                // NotImplementedException.
                switch (_upgrade.GetFirmwareVerificationType())
                {
                    case FirmwareVerificationType.FilePathName:
                        verificatedObject = inFile.Name;
                        break;

                    case FirmwareVerificationType.FileContain:
                        verificatedObject = firmwareContent;
                        break;

                    default:
                        throw new NotImplementedException();
                }

                // The first type whose pattern matches wins, so the order returned by
                // GetDeviceTypes decides between overlapping patterns.
                foreach (string typeI in _upgrade.GetDeviceTypes())
                {
                    Regex reg = new Regex(typeI);
                    Match match = reg.Match(verificatedObject);
                    if (match.Success)
                    {
                        type = typeI;
                        break;
                    }
                }

                if (type.Length == 0)
                    throw new InvalidDataException("Incorrect firmware for this meter type.");
            }

            // With verification off, the type stays empty and the empty string is passed to
            // GetFirmwareFileName.
            string fileName = _upgrade.GetFirmwareFileName(type);
            try
            {
                outputFileName = (outputFileName != null && outputFileName.Length > 0)
                    ? outputFileName
                    : Path.Combine(AppContext.BaseDirectory, fileName);
                outFile = File.Create(outputFileName);
            }
            catch (Exception exception)
            {
                inFile.Close();
                throw new Exception("Nie mogę utworzyć pliku *.hex");
            }

            // Rewinds to the start so the output covers the whole input file, whitespace included,
            // byte for byte.
            inFile.Position = 0;
            while (inFile.Position < inFile.Length)
            {
                try
                {
                    // XORing with the keystream from its first byte produces the form that Upgrade
                    // reverses with a fresh keystream built from the same key.
                    outFile.WriteByte((byte) (inFile.ReadByte() ^ enkod.Output()));
                }
                catch
                {
                    inFile.Close();
                    outFile.Close();
                    throw new Exception("Problem z szyfrowaniem");
                }
            }

            try
            {
                inFile.Close();
                outFile.Close();
            }
            catch
            {
                throw new Exception("Szyfrowanie zakończone niepowodzeniem");
            }
        }

        #endregion
    }
}
