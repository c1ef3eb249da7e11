using System;

namespace Telbetor.Devices.Products.Communication.PQM
{
    /// <summary>
    /// Класс, предоставляющий функционал для работы с контрольной суммой
    /// </summary>
    public static class PQMStandardCrcHelper
    {
        /// <summary>
        /// Определение контрольной суммы
        /// </summary>
        /// <param name="data">массив байт</param>
        /// <returns>Контрольная сумма</returns>
        public static ushort ComputeCrc(byte[] data)
        {
            return ComputeCrc(data, 0, data.Length);
        }

        /// <summary>
        /// Определение контрольной суммы
        /// </summary>
        /// <param name="data">массив байт</param>
        /// <param name="dataLength">длинна данных</param>
        /// <returns>Контрольная сумма</returns>
        public static ushort ComputeCrc(byte[] data, int dataLength)
        {
            return ComputeCrc(data, 0, dataLength);
        }

        /// <summary>
        /// Определение контрольной суммы
        /// </summary>
        /// <param name="data">массив байт</param>
        /// <param name="offset">Смещение в массиве байт</param>
        /// <param name="dataLength">длинна данных</param>
        /// <returns>Контрольная сумма</returns>
        public static ushort ComputeCrc(byte[] data, int offset, int dataLength)
        {
            if (data != null)
            {
                // CRC-16 with reflected polynomial 0xA001 and initial value 0xFFFF, without a
                // final XOR.
                ushort crc = 0xFFFF;

                var end = offset + dataLength;

                for (var index = offset; index < end; index++)
                {
                    crc ^= data[index];
                    for (var j = 0; j < 8; j++)
                    {
                        if (crc % 2 == 1)
                            crc = (ushort)((crc >> 1) ^ 0xA001);
                        else
                            crc = (ushort)(crc >> 1);
                    }
                }

                return crc;
            }

            throw new ArgumentNullException("data");
        }

        /// <summary>
        /// Добавить в конец массива байт контрольную сумму
        /// </summary>
        /// <param name="data">Массив байт</param>
        public static byte[] AppendCrc(byte[] data)
        {
            // Arrays of two bytes or fewer are rejected; the checksum covers everything except the
            // last two bytes.
            if (data.Length > 2)
            {
                var crc = ComputeCrc(data, data.Length - 2);
                // High byte goes first, the same order DataCorrect expects.
                data[data.Length - 1] = (byte)(crc);
                data[data.Length - 2] = (byte)(crc >> 8);
                return data;
            }

            throw new ArgumentOutOfRangeException("data");
        }

        /// <summary>
        /// Добавить в конец массива байт контрольную сумму
        /// </summary>
        public static byte[] AppendCrc(byte[] data, ushort offset, ushort length)
        {
            if (data.Length >= offset + length + 2)
            {
                // The checksum covers length bytes from offset; the high byte goes right after
                // them, then the low byte.
                var crc = ComputeCrc(data, offset, length);
                data[offset + length + 1] = (byte)(crc);
                data[offset + length] = (byte)(crc >> 8);
                return data;
            }

            throw new ArgumentOutOfRangeException("data");
        }

        /// <summary>
        /// Добавить в конец массива байт контрольную сумму
        /// </summary>
        /// <param name="data">массив байт</param>
        public static byte[] AppendCrcMsb(byte[] data)
        {
            if (data.Length > 2)
            {
                var crc = ComputeCrc(data, data.Length - 2);
                // Low byte goes first, the order DataCorrectMsb expects.
                data[data.Length - 2] = (byte)crc;
                data[data.Length - 1] = (byte)(crc >> 8);
                return data;
            }

            throw new ArgumentOutOfRangeException("data");
        }

        /// <summary>
        /// Добавить в конец массива байт контрольную сумму
        /// </summary>
        public static byte[] AppendCrcMsb(byte[] data, ushort offset, ushort length)
        {
            if (data.Length >= offset + length + 2)
            {
                var crc = ComputeCrc(data, offset, length);
                data[offset + length] = (byte)crc;
                data[offset + length + 1] = (byte)(crc >> 8);
                return data;
            }

            throw new ArgumentOutOfRangeException("data");
        }

        /// <summary>
        /// Проверка корректности контрольной суммы
        /// </summary>
        /// <param name="data">массив байт</param>
        /// <returns>Логический результат проверки контрольной суммы</returns>
        public static bool DataCorrect(byte[] data)
        {
            return DataCorrect(data, data.Length - 2);
        }

        /// <summary>
        /// Проверка корректности контрольной суммы
        /// </summary>
        /// <param name="data">массив байт</param>
        /// <param name="dataLength">длинна данных</param>
        /// <returns>Логический результат проверки контрольной суммы</returns>
        public static bool DataCorrect(byte[] data, int dataLength)
        {
            return DataCorrect(data, 0, dataLength);
        }

        /// <summary>
        /// Проверка корректности контрольной суммы
        /// </summary>
        /// <param name="data">массив байт</param>
        /// <param name="offset">Смещение в массиве байт</param>
        /// <param name="dataLength">длинна данных</param>
        /// <returns>Логический результат проверки контрольной суммы</returns>
        public static bool DataCorrect(byte[] data, int offset, int dataLength)
        {
            // Needs at least one data byte and two checksum bytes after the range; otherwise
            // returns false instead of throwing.
            if (dataLength > 0 && data.Length >= offset + dataLength + 2)
            {
                var crc = (ushort)(data[offset + dataLength] * 256 + data[offset + dataLength + 1]);
                return ComputeCrc(data, offset, dataLength) == crc;
            }

            return false;
        }

        /// <summary>
        /// Проверка корректности контрольной суммы
        /// </summary>
        /// <param name="data">массив байт</param>
        /// <returns>Логический результат проверки контрольной суммы</returns>
        public static bool DataCorrectMsb(byte[] data)
        {
            return DataCorrectMsb(data, data.Length - 2);
        }

        /// <summary>
        /// Проверка корректности контрольной суммы
        /// </summary>
        /// <param name="data">массив байт</param>
        /// <param name="dataLength">длинна данных</param>
        /// <returns>Логический результат проверки контрольной суммы</returns>
        public static bool DataCorrectMsb(byte[] data, int dataLength)
        {
            return DataCorrectMsb(data, 0, dataLength);
        }

        /// <summary>
        /// Проверка корректности контрольной суммы
        /// </summary>
        /// <param name="data">массив байт</param>
        /// <param name="offset">Смещение в массиве байт</param>
        /// <param name="dataLength">длинна данных</param>
        /// <returns>Логический результат проверки контрольной суммы</returns>
        public static bool DataCorrectMsb(byte[] data, int offset, int dataLength)
        {
            if (dataLength > 0 && data.Length >= offset + dataLength + 2)
            {
                // Little-endian checksum: low byte first.
                var crc = (ushort)(data[offset + dataLength] + data[offset + dataLength + 1] * 256);
                return ComputeCrc(data, offset, dataLength) == crc;
            }

            return false;
        }
    }
}
