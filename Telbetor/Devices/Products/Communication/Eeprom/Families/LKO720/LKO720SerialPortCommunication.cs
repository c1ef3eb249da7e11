using System;
using System.IO;
using System.Collections.ObjectModel;

using Telbetor.Utilities;
using Telbetor.Properties;

using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720;

/// <summary>
/// Реализация последовательного порта коммуникации прибора
/// </summary>
/// <typeparam name="TFrameBuilder">Тип реализации построителя фреймов сообщений для коммуникации</typeparam>
public class LKO720SerialPortCommunication<TFrameBuilder> : Devices.Eeprom.EepromDeviceSerialPortCommunication<TFrameBuilder>
	where TFrameBuilder : LKO720FrameBuilder, new()
{
	/// <summary>
	/// Размер EEPROM
	/// </summary>
	internal static readonly UInt16 s_EEPROMSize = 32768;

	/// <summary>
	/// Размер EEPROM
	/// </summary>
	public override UInt32 EepromSize => s_EEPROMSize;

	public override UInt16 SerialNumberAddress => 0x0000;

	/// <summary>
	/// Порядок байт в слове памяти EEPROM 
	/// </summary>
	public override MemoryValueRepresentation MemoryValueRepresentation
		=> MemoryValueRepresentation.BigEndian;

	protected override Int32 ObtaintDeviceNameIndexOfByteStart => 4;

	protected override Int32 ObtaintDeviceNameReceiveLength => 30;

	protected override UInt16 OrderPositionInFrame => 3;          // order

	/// <summary>
	/// Инициализация регистра контрольных сумм
	/// </summary>
	public override Collection<CrcInfo> InitCrcInfo()
	{
		// Only the first 0x7A bytes are covered by the checksum, and the checksum is stored at
		// 0x7A. The serial number at address 0 lies inside this area.
		return new Collection<CrcInfo>
		{
			new CrcInfo(0x0000, 0x0079, 0x007a)
		};
	}

	/// <summary>
	/// Чтение данных из EEPROM в выделенный общий буфер вывода
	/// </summary>
	/// <param name="address">Адрес первой ячейки с данными</param>
	/// <param name="length">Необходимое количество читаемых данных</param>
	/// <returns>Считанные данные</returns>
	public override byte[] ReadEeprom(ushort address, uint length)
	{
		var eepromSize = EepromSize;
		UInt16 indexInCashe = 0;						            // индекс считанных данных из прибора
		// The device returns whole words, so an odd length is rounded up to the next even number.
		// For example, 5 becomes 6.
		uint correctLength = length % 2 == 0 ? length : 2 * (length / 2 + 1); // кол-во данных, требуемых для считывания
		var local_inputBuffer = new Byte[length];
		UInt16 correctPosition = 0;

		// If the requested bytes fit but the padded read would pass the end of memory, the read
		// starts one byte earlier instead. For example, with a size of 32768, address 32763 and
		// length 5, the read starts at 32762 and correctPosition is 1.
		if(address + length <= eepromSize && address + correctLength > eepromSize)
		{//если чтение больше размера памяти, самостоятельно уменьшаем адрес до конца памяти
			correctPosition = (UInt16)(correctLength - length);
			address = (UInt16)(address - correctPosition);
		}

		if(address + correctLength <= eepromSize)
		{ // Пока не счтитаем все необходимое количество данных
			
			// One frame per word, with a 9-byte reply whose two data bytes sit at offsets 5 and 6.
			for(; indexInCashe < correctLength; indexInCashe += 2)
			{
				// Сформировать команду для чтения данных из EEPROM
				CommunicateWithCrcConfirmation(FrameBuilder.CreateReadEepromFrame((UInt16)(address + indexInCashe)), 9);

				// Других обработок данных из порта не происходит.
				// Они сразу переносятся в массив выходных данных

				// 0|„4 |5...63 | 64 65|
				// 36 05 00 55 10 11 00 C9
				// | |#00#...|##CrC##|
					
				
				// Если в методе были скорректированы данные - их необходимо отбросить (надо прочесть n байт=длина)
				if(correctPosition > 0)
				{
					// With a shifted start, the extra leading byte of the first word is skipped.
					// Every later word lands correctPosition bytes earlier in the output.
					if(indexInCashe == 0)
					{
						Array.Copy(SerialPort.GetInputBuffer(), 5 + correctPosition, local_inputBuffer, 0,
							2 - correctPosition);
					}
					else
					{
						Array.Copy(SerialPort.GetInputBuffer(), 5, local_inputBuffer, indexInCashe - correctPosition,
							2);
					}

				}
				else
				{
					// Копирование данных в массив выходных данных. расчет ведется от 5го байта в буфере + bufferindex
					Array.Copy(SerialPort.GetInputBuffer(), 5, local_inputBuffer, indexInCashe + correctPosition,
						Math.Min(length - indexInCashe, 2));
				}
			}
		}
		else
		{
			// Any request that reaches past the end of memory is rejected. The device is not
			// contacted in that case.
			throw new ArgumentOutOfRangeException(nameof(address));
		}

		return local_inputBuffer;
	}
    
	/// <summary>
	/// Запись данных в EEPROM    
	/// </summary>
	/// <param name="address">Адрес первой ячейки памяти для записи данных</param>
	/// <param name="data">Данные для записи в устройство</param>
	/// <param name="length">Длина данных</param>
	public override void WriteEeprom(UInt16 address, Byte[] data, UInt16 length)
	{
		var eepromSize = EepromSize;
		UInt16 byteAdded = 0;
		// Writes also go by whole words, so an odd length is rounded up. For example, 3 becomes 4.
		var adjustedLength = (UInt16)(length % 2 == 0 ? length : 2 * (length / 2 + 1)); // кол-во данных для записи с учетом чет/нечет

		// As in ReadEeprom, a padded write that would pass the end of memory starts one byte
		// earlier.
		if(address + length <= eepromSize && address + adjustedLength > eepromSize)
		{//если запись больше размера памяти, самостоятельно уменьшаем адрес до конца памяти
			byteAdded = (UInt16)(adjustedLength - length);
			address = (UInt16)(address - byteAdded);
		}

		if(address + adjustedLength <= eepromSize)
		{
			Byte[] tempBuffer;
			var buffer2Write = new Byte[2]; // для команды
			UInt16 index = 0;


			if(length % 2 > 0)
			{//кол-во данных нечетное, необходимо дополнительно считать 1 байт ЕЕПРОМ
				// For an odd length, the surrounding words are read first so that the padding byte
				// is written back unchanged. For example, address 10 and length 3 read 10..13, and
				// byte 13 keeps its value.
				tempBuffer = ReadEeprom(address, adjustedLength);

				// Записываем необходимые байты до конца, начиная с 1го отсчитанного
				// Всегда записываем всегда требуемое количество байт, независимо от коррекций
				// Пример. требуется записать с адреса 3 2 байта. Запишем с 2 - нам все равно
				if(byteAdded > 0)
				{
					// With a shifted start, the byte before the requested address comes first in
					// the buffer, so the data is placed from index 1.
					Array.Copy(data, 0, tempBuffer, 1, data.Length);
				}
				else
				{
					Array.Copy(data, 0, tempBuffer, 0, data.Length);
				}
                                        
			}
			else
			{
				// For an even length, the data is written directly, so it must hold at least
				// length bytes.
				tempBuffer = data;
			}
                    
			// Пока не записан весь массив данных
			while(index < adjustedLength)
			{
				// Формирование командного массива для записи 2-х байт
				// Временный буффер на 2 байта, куда по индексу копируем 2 байта из считанных
				Array.Copy(tempBuffer, index, buffer2Write, 0, 2);

				// Сформировать команду для записи данных в EEPROM
				CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteEepromFrame((UInt16)(address + index), buffer2Write), 7);
				index += 2; // Смещение в буффере
			}
		}
		else
		{
			throw new ArgumentOutOfRangeException(nameof(address));
		}
	}

	/// <summary>
	/// Установить ЦАП подстройки тактового сигнала
	/// </summary>
	internal void SetClockTuningValue(UInt16 dacValue)
	{
		CommunicateWithCrcConfirmation(FrameBuilder.CreateSetClockTuningValue(dacValue), 7);
		CheckConfirmation();
	}

	/// <summary>
	/// Получить частоту тактового сигнала 
	/// </summary>
	internal UInt32 GetClockFrequency()
	{
		// 36 0A   00 63 FD F8 54 00 [5A39] -> 00548788
		CommunicateWithCrcConfirmation(FrameBuilder.CreateGetClockFrequency(), 10);
		// The reply is 4 header bytes, 4 data bytes and 2 checksum bytes. The value is read
		// little-endian from offset 4.
		return ReceiveUint32();
	}

	/// <summary>
	/// Получить напряжение батареи
	/// </summary>
	internal Single GetBatteryVoltage()
	{
		CommunicateWithCrcConfirmation(FrameBuilder.CreateGetBatteryVoltage(), 10);
		return ReceiveFloat();
	}

	/// <summary>
	/// Тестирование цепи каскада усилителей
	/// </summary>
	internal void AmplifierTest(AmplifierStageEnum amplifierStage, ChannelEnum channel, MuxEnum mux)
	{
		CommunicateWithCrcConfirmation(FrameBuilder.CreateAmplifierTest((Byte)amplifierStage, (Byte)channel, (Byte)mux), 7);
		CheckConfirmation();
	}

	/// <summary>
	/// аудио-вижуальный тест
	/// </summary>
	/// <param name="periphery"></param>
	internal void AudiovisualSystemTest(PeripheryEnum periphery)
	{
		CommunicateWithCrcConfirmation(FrameBuilder.CreateAudiovisualSystemTest((Byte)periphery), 7);
		CheckConfirmation();
	}


	/// <summary>
	/// Представление тестовых данных
	/// </summary>
	internal void GetStatisticAmplifierTest(out Int32 maxValue, out Int32 minValue, out Int32 average, out Int32 rms, out Int32 frquency)
	{
		maxValue = Int32.MaxValue;
		minValue = Int32.MaxValue;
		average = Int32.MaxValue;
		rms = Int32.MaxValue;
		frquency = Int32.MaxValue;
		
		// The 26 bytes are 4 header bytes, five little-endian 32-bit values (20 bytes) and 2
		// checksum bytes.
		CommunicateWithCrcConfirmation(FrameBuilder.CreateGetStatisticAmplifierTest(), 26);

		var tmp = new MemoryStream();
		var tmpWriter = new BinaryWriter(tmp);
		var tmpReader = new BinaryReader(tmp);

		tmpWriter.Write(SerialPort.GetInputBuffer(), 0, 26);
		tmp.Position = 4;
		maxValue = tmpReader.ReadInt32();
		minValue = tmpReader.ReadInt32();
		average = tmpReader.ReadInt32();
		rms = tmpReader.ReadInt32();
		frquency = tmpReader.ReadInt32();
	}

	internal void GetRssi(out Byte rssiTx, out Byte rssiRx)
	{
		rssiTx = 0xFF;
		rssiRx = 0xFF;
		// The 8 bytes are the 4-byte header, the transmit and receive levels at offsets 4 and 5,
		// and 2 checksum bytes.
		CommunicateWithCrcConfirmation(FrameBuilder.CreateGetRssi(), 8);
		var tmp = new MemoryStream();
		var tmpWriter = new BinaryWriter(tmp);
		var tmpReader = new BinaryReader(tmp);
		tmpWriter.Write(SerialPort.GetInputBuffer(), 0, 7);
		tmp.Position = 4;
		rssiTx = tmpReader.ReadByte();
		rssiRx = tmpReader.ReadByte();
	}
    
	/// <summary>
	/// Проверяет полученный результат на парные байты и равенство второго 0x06
	/// реализованно соответственно для схемы: команда С подтверждением на успешную операцию или указанием доп байтов на возможные ошибки
	/// </summary>
	protected override void CheckConfirmation()
	{
		// Byte 4, the first byte after the header, must equal SignalAck. Otherwise every received
		// byte is listed in hex in the error message, for example "(0x36;0x7;...)".
		if(SerialPort.InputBufferBytes[4] != SignalAck)
		{
			var Signals = "(";
			for(Int32 i = 0; i < SerialPort.BytesRead; i++)
			{
				if(i > 0)
				{
					Signals += ";";
				}
				Signals += $"0x{SerialPort.InputBufferBytes[i]:x}";
			}
			Signals += ")";
			throw new AnswerIncorrectException(Device, Resources.E_AnswerIncorrect + Signals);
        
		}
	}

	private UInt32 ReceiveUint32()
	{
		var tmp = new MemoryStream();
		var tmpWriter = new BinaryWriter(tmp);
		var tmpReader = new BinaryReader(tmp);

		// The reply is read from offset 4 so that the 4-byte header is skipped.
		tmpWriter.Write(SerialPort.GetInputBuffer(), 0, 10);    // id + data(8) + crc(2) -> 10
		tmp.Position = 4;
		return tmpReader.ReadUInt32();                          // length=3, 3+4=7
	}

	private Single ReceiveFloat()
	{
		var tmp = new MemoryStream();
		var tmpWriter = new BinaryWriter(tmp);
		var tmpReader = new BinaryReader(tmp);

		// The float is the 4 little-endian bytes at offset 4.
		tmpWriter.Write(SerialPort.GetInputBuffer(), 0, 10);    // id + data(8) + crc(2) -> 10
		tmp.Position = 4;
		return tmpReader.ReadSingle();                          // length=3, 3+4=7
	}
}
