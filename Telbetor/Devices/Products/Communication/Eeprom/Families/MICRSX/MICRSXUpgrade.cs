/*
 * Turns an Intel HEX firmware file into an RC4-encrypted binary image and flashes such an image
 * onto the meter. DecodeFile parses the data records into a flat byte list and trims it to a
 * 256-byte boundary past the last non-0xFF byte. It then pads the list with 0xFF up to the
 * firmware end position minus two and appends a CRC. It writes a one-record _CRC.ehex file holding
 * that CRC and encrypts the whole image into the output file. UpgradeIntelHexFinalFirmware reads a
 * file with the firmware name, sends it after switching to boot mode, returns the device to user
 * mode and can wait for it to report success. All device work and parameters go through the
 * injected IUpgradeIntelHex.
 */
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX
{
	public class MICRSXUpgrade
	{
		private readonly IUpgradeIntelHex _upgrade;
		/// <summary>
		/// Alignment unit used to round the end of the parsed firmware before padding.
		/// </summary>
		private readonly int _fullPageFlash = 256;
		public MICRSXUpgrade(IUpgradeIntelHex upgrade)
		{
			_upgrade = upgrade;
		}

		public decimal Progress => (decimal)_upgrade.GetFlashSendProgressPercent();

		public void DecodeFile(FileStream inFile, ref string outputFileName)
		{
			FileStream outFile;

			uint firmwarePositionEnd = _upgrade.GetFirmwarePositionEnd();
			_upgrade.GetFlashSendProgressPercent();

			int hexAddress = 0;
			int length, address;
			string line;
			var fileContent = new List<byte>();

			var fileStreamReader = new StreamReader(inFile.Name);
			while ((line = fileStreamReader.ReadLine()) != null)
			{
				// Lines not starting with ':' are skipped.
				if (line[0] == ':')
				{
					// start line
					// data start: 1, length - 2 position
					length = (int)Telbetor.Utilities.Conversion.GetByteFromHexString(line.Substring(1, 2));
					address = (int)Telbetor.Utilities.Conversion.GetByteFromHexString(line.Substring(3, 4));
					int infoType = (int)Telbetor.Utilities.Conversion.GetByteFromHexString(line.Substring(7, 2));
					if (infoType == 0x00)
					{
						// code
						for (var i = 0; i < length; i++)
						{
							// Bytes land at their own address only when records arrive in
							// ascending, non-overlapping order. Gaps are filled with 0x00, and a
							// byte whose address is already below Count is appended at the current
							// end instead.
							while (fileContent.Count + 1 <= address + i)
							{
								fileContent.Add(0x00);
							}

							fileContent.Add((byte)Telbetor.Utilities.Conversion.GetByteFromHexString(line.Substring(9 + i * 2, 2)));

							// max real address (for determine end of firmware file)
							if (fileContent[fileContent.Count - 1] != 0xFF)
							{
								// Tracks the index of the last byte that is not 0xFF, so trailing
								// 0xFF fill is not treated as code.
								hexAddress = fileContent.Count - 1;
							}
						}
					}
					else if (infoType != 0x01 && infoType != 0x02)
					{
						throw new ArgumentOutOfRangeException();
					}
				}
			}

			// Rounds up to the next 256-byte boundary and always adds a full page: a last code
			// byte at 0x1234 gives 0x1300, and one at 0x1300 gives 0x1400.
			hexAddress = hexAddress - hexAddress % _fullPageFlash + _fullPageFlash;
			if (hexAddress < fileContent.Count)
			{
				fileContent.RemoveRange(hexAddress, fileContent.Count - hexAddress);
			}

			var fileContentWithCRC = new List<byte>();
			// The image always has exactly firmwarePositionEnd - 2 bytes before the CRC, padded
			// with 0xFF; an end of 0x14100 gives 0x140FE bytes. Content beyond that length is
			// dropped.
			for (var i = 0; i < firmwarePositionEnd - 2; i++)
			{
				if (i < fileContent.Count)
				{
					fileContentWithCRC.Add(fileContent[i]);
				}
				else
				{
					fileContentWithCRC.Add(0xFF);
				}
			}

			// The last two list bytes are read below as the CRC, so this call is relied on to
			// append them to the list in place.
			StandardCrcHelper.AppendCrc(fileContentWithCRC);

			var outputFile = _upgrade.GetFirmwareFileName(String.Empty);
			try
			{
				// An empty or null name falls back to the firmware file name in the application
				// base directory, and the chosen path is passed back through the ref parameter.
				outputFileName = outputFileName != null && outputFileName.Length > 0
					? outputFileName
					: Path.Combine(AppContext.BaseDirectory, outputFile);
				outFile = File.Create(outputFileName);
			}
			catch (Exception)
			{
				inFile.Close();
				throw new Exception("The file *.hex could not be created");
			}

			try
			{
				var lastTwoElement = firmwarePositionEnd - 2;
				byte dataRecordType = 0x00;
				var lastCRC = fileContentWithCRC.GetRange(fileContentWithCRC.Count - 2, 2);
				// The cast keeps only the low 16 bits of the address, so 0x140FE is written as
				// 0x40FE.
				var result = CreateIntelHexRecord((ushort)lastTwoElement, dataRecordType, lastCRC.ToArray());

				var extensionIndex = outputFile.LastIndexOf(".ehex");
				var withoutExt = extensionIndex != -1 ? outputFile.Remove(extensionIndex, 5) : outputFile;

				// The CRC file always goes to the base directory, even when a different output
				// path was given.
				File.WriteAllText(Path.Combine(AppContext.BaseDirectory, withoutExt) + "_CRC" + ".ehex", result);
			}
			catch
			{
				outFile.Close();
				throw new Exception("Problem File with additional CRC");
			}

			// RC4 is symmetric, so the device side can recover the image with the same key.
			var value = RC4Cryptography.Apply(fileContentWithCRC.ToArray(), _upgrade.GetUpgradeKeyValueRC4());
			
			for (var i = 0; i < value.Length; i++)
			{
				try
				{
					outFile.WriteByte(value[i]);
				}
				catch
				{
					outFile.Close();
					throw new Exception("Problem File Encryption");
				}
			}

			try
			{
				inFile.Close();
				outFile.Close();
			}
			catch
			{
				throw new Exception("Encryption failed");
			}
		}

		public void UpgradeFinalFirmware()
		{
			UpgradeIntelHexFinalFirmware(String.Empty);
		}

		public void UpgradeIntelHexFinalFirmware(string filePath)
		{
			_upgrade.EnterBootMode();
			Thread.Sleep(_upgrade.GetTimeToDelayToChangeBootMode());
			// Throws InvalidCastException if the upgrade object does not also implement
			// IControllerTestability.
			var isControllerTestable = (IControllerTestability)_upgrade;
			var result = isControllerTestable.TestOpenedController();
			if (!result.TestResult)
			{
				throw new Exception(result.TestMessage);
			}
			
			// With an empty filePath, Path.Combine returns just the file name, which
			// File.ReadAllBytes resolves against the current directory rather than the base
			// directory DecodeFile writes to by default.
			UpgradeIntelHex(Path.Combine(filePath, _upgrade.GetFirmwareFileName(String.Empty)));
			EnterUserMode();
			Thread.Sleep(_upgrade.GetTimeToDelayToChangeBootMode());

			if (_upgrade.CheckCommunicationAfterUpgrade())
			{
				Thread.Sleep(_upgrade.GetTimeToDelayStartAfterUpdate());
				var executionDateTime = DateTime.Now;
				// Polls until success is reported, giving up after GetTimeToStartAfterUpdate
				// seconds, for example 30.
				while (_upgrade.CheckSuccesUpgrade() != true)
				{
					if (DateTime.Now - executionDateTime > new TimeSpan(0,0,_upgrade.GetTimeToStartAfterUpdate()))
					{
						throw new TimeoutException("The meter did not start in time " + _upgrade.GetTimeToStartAfterUpdate().ToString() + "s. Error");
					}
				}
			}
		}

		private void UpgradeIntelHex(string flashFileNameWithPath)
		{
			var flashFileContents = new List<byte>();
			try
			{
				byte[] bytesFromFile = File.ReadAllBytes(flashFileNameWithPath);
				flashFileContents.AddRange(bytesFromFile);
			}
			catch
			{
				// Any read failure is reported as DirectoryNotFoundException carrying the path.
				throw new DirectoryNotFoundException(" (" + flashFileNameWithPath + ") ");
			}

			_upgrade.FlashSend(flashFileContents);
		}


		/// <summary>
		/// Builds one Intel HEX record whose checksum is the two's complement of the byte sum. For
		/// data 0x12, 0x34 at 0x40FE, type 0, the sum is 0x186, the checksum is 0x7A and the record
		/// is ":0240FE0012347A".
		/// </summary>
		private static string CreateIntelHexRecord(ushort address, byte recordType, byte[] data)
		{
			byte dataLength = (byte)data.Length;

			// Построение контрольной суммы
			byte[] checksumData = new byte[4];
			checksumData[0] = dataLength;
			checksumData[1] = (byte)((address >> 8) & 0xFF);
			checksumData[2] = (byte)(address & 0xFF);
			checksumData[3] = recordType;

			int checksum = 0;
			foreach (var b in checksumData) checksum += b;
			foreach (var b in data) checksum += b;
			checksum = (-checksum) & 0xFF;

			// Построение записи в формате Intel HEX
			var record = $":{dataLength:X2}" +
						$"{address:X4}" +
						$"{recordType:X2}";

			foreach (var b in data) record += $"{b:X2}";

			record += $"{checksum:X2}";

			return record;
		}

		public void EnterUserMode()
		{
			_upgrade.ChangeBootUserMode(BootUserMode.User);
		}

		public void EnterBootMode()
		{
			_upgrade.EnterBootMode();
		}

		public string GetFirmwareFileName()
		{
			return _upgrade.GetFirmwareFileName(String.Empty);
		}
		
	}
	
	class RC4Cryptography
	{
		public static byte[] Apply(byte[] data, byte[] key)
		{
			// Standard RC4: a key-scheduling pass permutes S, then each data byte is XORed with
			// the next keystream byte.
			var S = new int[256];
			var k = new int[256];
			int i, j;

			for (i = 0; i < 256; i++)
			{
				S[i] = i;
			}
			if (key.Length == 256)
			{
				Buffer.BlockCopy(key, 0, k, 0, key.Length);
			}
			else
			{
				for (i = 0; i < 256; i++)
				{
					// Shorter keys are repeated cyclically: with 16 bytes, k[17] is key[1]. An
					// empty key makes the modulo throw DivideByZeroException.
					k[i] = key[i % key.Length];
				}
			}

			i = 0;
			j = 0;
			for (i = 0; i < 256; i++)
			{
				j = (j + S[i] + k[i]) % 256;
				int ti = S[i];
				S[i] = S[j];
				S[j] = ti;
			}

			i = j = 0;
			byte[] ret = new byte[data.Length];
			for (int x = 0; x < data.Length; x++)
			{
				i = (i + 1) % 256;
				j = (j + S[i]) % 256;

				int ti = S[i];
				S[i] = S[j];
				S[j] = ti;

				int t = S[(S[i] + S[j]) % 256];
				ret[x] = Convert.ToByte(data[x] ^ t);
			}
			
			return ret;
		}
	}
}
