using System;

using Telbetor.Security;
using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720;

/// <summary>
/// Построитель фреймов сообщений
/// </summary>
public class LKO720FrameBuilder : EepromDeviceFrameBuilder
{
    /// <summary>
    /// Создать кадр команды для считывания информации об устройстве
    /// </summary>
    public override Byte[] CreateIdentificationFrame()
    {
        // The frame layout is 0x24, a count byte, 0x00, the opcode, the payload, then two checksum
        // bytes. The count byte covers the opcode, the payload and the checksum. Here that is
        // opcode 0x56 plus two checksum bytes, so 3.
        var retVal = new Byte[] { 0x24, 0x03, 0x00, 0x56, 0x00, 0x00 };

        // The checksum is written into the frame's last two bytes in place, so the frame itself is
        // returned.
        StandardCrcHelper.AppendCrc(retVal);
        return retVal;
    }

    /// <summary>
    /// Создать кадр команды для чтения данных из EEPROM
    /// </summary>
    public override Byte[] CreateReadEepromFrame(UInt16 address)
    {
        // The address is sent low byte first. For example, 0x1234 becomes 0x34, 0x12, and the
        // count of 5 covers the opcode, two address bytes and two checksum bytes.
        var frame = new Byte[] 
        { 
            0x24, 0x05, 0x00, 0x6f,
            (Byte)(address & 0xff), (Byte)((address >> 0x08) & 0xff), 0x00, 0x00
        };

        return StandardCrcHelper.AppendCrc(frame);
    }
    
    /// <summary>
    /// Создать кадр команды для записи данных в EEPROM
    /// </summary>
    public override Byte[] CreateWriteEepromFrame(UInt16 address, Byte[] data)
    {
        // Exactly one word is written per frame: only data[0] and data[1] are sent, so data must
        // hold at least two bytes. The count is 7: opcode, address, data and checksum.
        var frame = new Byte[] 
        { 
            0x24, 0x07, 0x00, 0x7a,
            (Byte)(address & 0xff), (Byte)((address >> 0x08) & 0xff),
            data[0], data[1], 0x00, 0x00
        };
    
        return StandardCrcHelper.AppendCrc(frame);
    }

	/// <summary>
	/// Создать кадр команды аудиовизуальное тестирование
	/// </summary>
	internal Byte[] CreateAudiovisualSystemTest(Byte argument)
	{
		var retVal = new Byte[] { 0x24, 0x04, 0x00, 0x54, argument, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды выключения устройства
	/// </summary>
	internal Byte[] CreateShutdownDevice()
	{
		var retVal = new Byte[] { 0x24, 0x03, 0x00, 0x51, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды перезагрузка устройства
	/// </summary>
	internal Byte[] CreateSystemReset()
	{
		var retVal = new Byte[] { 0x24, 0x03, 0x00, 0x52, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды тест каскада усилителей
	/// </summary>
	internal Byte[] CreateAmplifierTest(Byte amplifierStage, Byte channel, Byte mux)
	{
		// Each of the three arguments is sent as one byte, which gives a count of 6.
		var retVal = new Byte[] { 0x24, 0x06, 0x00, 0x4d, amplifierStage, channel, mux, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды получения статистики каскада усилителей
	/// </summary>
	internal Byte[] CreateGetStatisticAmplifierTest()
	{
		var retVal = new Byte[] { 0x24, 0x03, 0x00, 0x4e, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды получения напряжения батареи
	/// </summary>
	internal Byte[] CreateGetBatteryVoltage()
	{
		var retVal = new Byte[] { 0x24, 0x03, 0x00, 0x50, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды получения частоты тактового сигнала
	/// </summary>
	internal Byte[] CreateGetClockFrequency()
	{
		var retVal = new Byte[] { 0x24, 0x03, 0x00, 0x62, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды подстройки тактового сигнала
	/// </summary>
	internal Byte[] CreateSetClockTuningValue(UInt16 dacValue)
	{
		// The DAC value is sent low byte first. For example, 0x0102 becomes 0x02, 0x01.
		var retVal = new Byte[] { 
			0x24, 0x05, 0x00,0x61, (Byte)dacValue, (Byte)(dacValue >> 8), 0x00, 0x00
		};

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	internal Byte[] CreateGetRssi()
	{
		// The payload byte 0x11 is fixed, so the count is 4.
		var retVal = new Byte[] { 0x24, 0x04, 0x00, 0x77, 0x11, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}
}
