using System;

using Telbetor.Utilities;
using Telbetor.Security;

using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC10k1;

/// <summary>
/// Реализация последовательного порта коммуникации прибора
/// </summary>
/// <typeparam name="TFrameBuilder">Тип реализации построителя фреймов сообщений для коммуникации</typeparam>
public class MIC10k1SerialPortCommunication<TFrameBuilder> : MIC5010SerialPortCommunication<TFrameBuilder>
	where TFrameBuilder : MIC5010FrameBuilder, new()
{
	protected override Int32 ObtaintDeviceNameReceiveLength => 20;          // name and version
}
