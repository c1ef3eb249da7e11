/*
 * Sends the integrator measurement requests built by MPI520FrameBuilder and turns each reply into
 * a Double. Both methods set the expected reply length, exchange the frame through
 * CommunicateWithCrcConfirmation, copy the serial port's input buffer into a memory stream and
 * read a double from its start.
 */
using Telbetor.Devices.Products.Communication.FS.Families;
using Telbetor.Devices.Products.Communication.FS.Families.MPI520;

using System;
using System.IO;

namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520
{
    //# Класс: MPI520SerialPortCommunication
    //# Группа: Объекты обмена
    //# Описание: Объект обмена прототипом прибора
	public class MPI520SerialPortCommunication<TFrameBuilder> : FSDeviceSerialPortCommunication<TFrameBuilder>
		where TFrameBuilder : MPI520FrameBuilder, new()
    {
        //# Метод: MeasureIntegrator
        //# Группа: Команды
        //# Описание: Измерить интегратор
		internal Double MeasureIntegrator(Byte mode, Byte count, UInt16 time, Byte calibrate, UInt16 coeffID)
		{
			// Ten bytes are expected, of which only the first eight are read below as the double.
			NumberOfBytesToRead = 10;
			CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureIntegratorFrame(mode, count, time, calibrate, coeffID), 20000, 5);
            var memoryStream = new MemoryStream();
            var reader = new BinaryReader(memoryStream);
            var writer = new BinaryWriter(memoryStream);
            writer.Write(SerialPort.GetInputBuffer());
            memoryStream.Position = 0;
            // BinaryReader reads the first eight bytes as a little-endian IEEE double; a buffer
            // shorter than eight bytes makes this throw EndOfStreamException.
            return reader.ReadDouble();
        }

        //# Метод: MeasureIntegratorRe
        //# Группа: Команды
        //# Описание: Измерить интегратор по фазе Re
		internal Double MeasureIntegratorRe(Byte mode)
        {
            NumberOfBytesToRead = 10;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureIntegratorReFrame(mode), 20000, 5);
            var memoryStream = new MemoryStream();
            var reader = new BinaryReader(memoryStream);
            var writer = new BinaryWriter(memoryStream);
            writer.Write(SerialPort.GetInputBuffer());
            memoryStream.Position = 0;
            return reader.ReadDouble();
        }

	}
}
