using System;
using Telbetor.Utilities;
using Telbetor.Devices;
using Telbetor.Devices.Eeprom;
using Telbetor.Security;
using System.IO;
using Telbetor.Devices.Products.Major.EVSE.EVSE01.EV;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.EV
{
    public class EVFrameBuilder : EepromDeviceFrameBuilder
    {
        public byte[] CreateSaveMemoryFrame(byte[] memory, byte blockAddress)
        {
            // Frame layout: command 0x41, block address, data length, data, then two more bytes.
            // The length is a single byte, so data over 255 bytes has its length truncated by the
            // cast.
            byte[] result = new byte[5 + memory.Length];
            result[0] = 0x41;
            result[1] = blockAddress;
            result[2] = (byte)memory.Length;
            
            Array.Copy(memory, 0, result, 3, memory.Length);

            return StandardCrcHelper.AppendCrc(result);
        }

        /// <summary>
        /// Создаёт кадр команды измерения тока с пробника
        /// </summary>
        /// <param name="relayPosition">Положение реле</param>
        /// <returns></returns>
        public byte[] CreateEVCurrentConsumption(MeasureEVSECurrentConsumption relayPosition)
        {
            // Short frames end with two zero bytes after the argument byte, before the CRC is
            // applied.
            return StandardCrcHelper.AppendCrc(new byte[] {
                0x49,
                (byte)relayPosition, 0x00, 0x00
            });
        }

        /// <summary>
        /// Создаёт кадр команды установления состояния выходного напряжения контактора
        /// </summary>
        /// <param name="State"></param>
        /// <returns></returns>
        public byte[] CreateConnectInputVoltage(ConnectInputFlagsEnum State)
        {
            return StandardCrcHelper.AppendCrc(new byte[] {
                0x6E,
                (byte)State, 0x00, 0x00
            });
        }

        /// <summary>
        /// Создаёт кадр команды измерения времени переключения разрыва/короткого замыкания
        /// </summary>
        /// <param name="line"></param>
        /// <param name="timeOfDelay"></param>
        /// <returns></returns>
        public byte[] CreateMeasureLineChangeResponseTime(LineChangeResponseEnum line, float timeOfDelay)
        {
            MemoryStream ms = new MemoryStream();
            BinaryReader reader = new BinaryReader(ms);
            BinaryWriter writer = new BinaryWriter(ms);
            // Payload is the line byte followed by the 4 little-endian bytes of the delay float, 5
            // bytes in all, read back in that order.
            writer.Write((byte)line);
            writer.Write(timeOfDelay);
            ms.Position = 0;

            return StandardCrcHelper.AppendCrc(new byte[] {
                0x54,
                reader.ReadByte(), reader.ReadByte(),
                reader.ReadByte(), reader.ReadByte(),reader.ReadByte(), 0x00, 0x00
            });
        }

        /// <summary>
        /// Создаёт кадр команды установки тока режима "run loop"
        /// </summary>
        /// <param name="current"></param>
        /// <returns></returns>
        public byte[] CreateRunLoopCurrent(float current)
        {
            MemoryStream ms = new MemoryStream();
            BinaryReader reader = new BinaryReader(ms);
            BinaryWriter writer = new BinaryWriter(ms);
            // The current is sent as the 4 little-endian bytes of a float.
            writer.Write(current);
            ms.Position = 0;

            return StandardCrcHelper.AppendCrc(new byte[] {
                0x69,
                reader.ReadByte(), reader.ReadByte(),
                reader.ReadByte(), reader.ReadByte(),0x00, 0x00
            });
        }

        /// <summary>
        /// Создаёт кадр команды запроса последнего значения переключения тока
        /// </summary>
        /// <returns></returns>
        public byte[] CreateRampCurrentEndValue()
        {
            return StandardCrcHelper.AppendCrc(new byte[] {
                0x4A,
                0x00, 0x00
            });
        }

        /// <summary>
        /// Создаёт кадр команды измерения гистерезиса реле
        /// </summary>
        /// <param name="relay"></param>
        /// <returns></returns>
        public byte[] CreateRelayHisteresis(RelaysEnum relay)
        {
            return StandardCrcHelper.AppendCrc(new byte[] {
                0x4B,
                (byte)relay, 0x00, 0x00
            });
        }

        /// <summary>
        /// Создаёт кадр команды измерения сопротивления dIO
        /// </summary>
        /// <returns></returns>
        public byte[] CreateMeasCodingResistion()
        {
            return StandardCrcHelper.AppendCrc(new byte[] {
                0x52,
                0x00, 0x00
            });
        }

        /// <summary>
        /// Создаёт кадр команды измерения сопротивления пути тока
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public byte[] CreateMeasurePathResistance(MeasurePathResistanceEnum path)
        {
            return StandardCrcHelper.AppendCrc(new byte[] {
                0x4D,
                (byte)path, 0x00, 0x00
            });
        }

        /// <summary>
        /// Создаёт кадр команды измерения линии CP
        /// </summary>
        /// <param name="frequencyHertz"></param>
        /// <param name="dutyCyclePercent"></param>
        /// <returns></returns>
        public byte[] CreateMeasureCPLine(float frequencyHertz, float dutyCyclePercent)
        {
            // Values are sent in tenths as little-endian UInt16: 1000 Hz gives 10000, 53.3 % gives
            // 533. Inputs above 6553.5, or negative ones, do not fit UInt16.
            ushort frequency = (ushort)Math.Round(frequencyHertz * 10, 0);
            ushort dutyCycle = (ushort)Math.Round(dutyCyclePercent * 10, 0);
            MemoryStream ms = new MemoryStream();
            BinaryReader reader = new BinaryReader(ms);
            BinaryWriter writer = new BinaryWriter(ms);
            // Frequency comes first, then duty cycle, so the frame is 0x43, freq low, freq high,
            // duty low, duty high.
            writer.Write(frequency);
            writer.Write(dutyCycle);
            ms.Position = 0;

            return StandardCrcHelper.AppendCrc(new byte[] {
                0x43,
                reader.ReadByte(), reader.ReadByte(),
                reader.ReadByte(), reader.ReadByte(),0x00, 0x00
            });
        }

        /// <summary>
        /// Создаёт кадр команды измерения линии PP
        /// </summary>
        /// <returns></returns>
        public byte[] CreateMeasurePPLine()
        {
            return StandardCrcHelper.AppendCrc(new byte[] {
                0x50,
                0x00, 0x00
            });
        }
    }
}
