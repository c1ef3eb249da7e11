using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC10k1;

/// <summary>
/// Реализация последовательного контроллера прибора
/// </summary>
/// <typeparam name="TSerialPortCommunication">Тип реализации коммуникационного последовательного объекта</typeparam>
/// <typeparam name="TFrameBuilder">Тип реализации построителя фреймов сообщений для коммуникации</typeparam>
public abstract class MIC10k1SerialController<TSerialPortCommunication, TFrameBuilder> : MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>
	where TSerialPortCommunication : MIC5010SerialPortCommunication<TFrameBuilder>, new()
	where TFrameBuilder : MIC5010FrameBuilder, new()
{
}
