using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X
{
    //# Класс: TDR43XUpgradeFilePreparation
    //# Группа: Шифр
    //# Описание: Класс для предварительной обработки файла обновления для платы измерения
    public static class TDR43XUpgradeFilePreparation
    {
        //# Метод: ParseHexFrames
        //# Группа: Шифр
        //# Описание: Метод для разделения файла на фреймы данных
        public static byte[] ParseHexFrames(byte[] fileBits, out int frameSizeBytes, bool skipFirstFrame = false, bool padFirstFrame = false)
        {
            // Set to zero first so the out value is defined even when an exception is thrown.
            frameSizeBytes = 0;
            if (fileBits == null || fileBits.Length == 0)
            {
                throw new ArgumentException("Input byte array is null or empty.");
            }

            // Convert bytes to string and split into lines
            string[] lines = Encoding.UTF8.GetString(fileBits).Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);

            List<byte> dataBytes = new List<byte>();

            // Find the first valid ':'-prefixed line
            int firstColonIndex = Array.FindIndex(lines, line => line.StartsWith(":"));
            if (firstColonIndex == -1)
            {
                throw new InvalidOperationException("No valid ':'-prefixed frames found in the input.");
            }

            // Handle the first frame
            if (!skipFirstFrame && firstColonIndex > 0)
            {
                // The first line is used as a headerless hex frame only if it comes before the
                // first ':' line.
                string rawFirstFrame = lines[0].Trim();
                if (!string.IsNullOrWhiteSpace(rawFirstFrame))
                {
                    byte[] firstFrameBytes = HexStringToBytes(rawFirstFrame);

                    if (padFirstFrame)
                    {
                        // Use the first ":"-starting frame to determine expected length
                        if (lines[firstColonIndex].Length > 1)
                        {
                            string expectedFrameHex = lines[firstColonIndex].Substring(1);
                            // The expected frame size is half the hex length of the first ':'
                            // line; for example 588 hex characters give 294 bytes.
                            frameSizeBytes = expectedFrameHex.Length / 2;
                        }

                        // Add padding if necessary
                        if (firstFrameBytes.Length < frameSizeBytes)
                        {
                            // A short first frame is zero-padded at the end up to frameSizeBytes;
                            // a longer one is kept as it is.
                            byte[] paddedFirstFrame = new byte[frameSizeBytes];
                            Array.Copy(firstFrameBytes, paddedFirstFrame, firstFrameBytes.Length);
                            dataBytes.AddRange(paddedFirstFrame);
                        }
                        else
                        {
                            dataBytes.AddRange(firstFrameBytes);
                        }
                    }
                    else
                    {
                        dataBytes.AddRange(firstFrameBytes);
                    }
                }
            }

            // Process remaining frames starting from the first ':'
            for (int i = firstColonIndex; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                // Lines without ':' after the first ':' line are skipped without notice.
                if (line.StartsWith(":"))
                {
                    string hexData = line.Substring(1); // Remove ':' and convert to bytes
                    if (!string.IsNullOrEmpty(hexData))
                    {
                        byte[] frameBytes = HexStringToBytes(hexData);

                        // When no padding size was taken, the first ':' frame sets frameSizeBytes;
                        // later frames of a different length do not change it.
                        if (frameSizeBytes == 0)
                        {
                            frameSizeBytes = frameBytes.Length;
                        }

                        dataBytes.AddRange(frameBytes);
                    }
                }
            }

            return dataBytes.ToArray();
        }


        //# Метод: HexStringToBytes
        //# Группа: Шифр
        //# Описание: Метод для конвертации hex строки в массив байтов
        private static byte[] HexStringToBytes(string hex)
        {
            // An odd number of characters is rejected; non-hex characters make Convert.ToByte
            // throw FormatException.
            if (hex.Length % 2 != 0)
            {
                throw new FormatException("Hex string has an odd number of characters.");
            }

            int byteCount = hex.Length / 2;
            byte[] bytes = new byte[byteCount];

            for (int i = 0; i < byteCount; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }

            return bytes;
        }

        //# Метод: SaveBytesToHexTextFile
        //# Группа: Файл
        //# Описание: Сохранение байтов в txt
        public static void SaveBytesToHexTextFile(byte[] data, string outputPath, int bytesPerLine = 294)
        {
            if (data == null || data.Length == 0)
            {
                throw new ArgumentException("Byte array is null or empty.");
            }

            if (string.IsNullOrWhiteSpace(outputPath))
            {
                throw new ArgumentException("Invalid output file path.");
            }

            // Convert bytes to hex representation
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString("X2"));
                // Bytes are separated by spaces, with a line break after every bytesPerLine bytes;
                // for example with 294, byte 294 ends the first line.
                if ((i + 1) % bytesPerLine == 0)
                {
                    sb.AppendLine(); // Start a new line after bytesPerLine bytes
                }
                else
                {
                    sb.Append(" "); // Append space between bytes
                }
            }

            // Ensure the last line ends properly
            if (data.Length % bytesPerLine != 0)
            {
                sb.AppendLine();
            }

            // Write to file
            File.WriteAllText(outputPath, sb.ToString());
        }
    }
}
