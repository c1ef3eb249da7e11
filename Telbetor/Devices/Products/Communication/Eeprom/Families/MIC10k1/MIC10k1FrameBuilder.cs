using Telbetor.Security;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC10k1;

/// <summary>
/// Построитель фреймов сообщений
/// </summary>
public class MIC10k1FrameBuilder : MIC5010FrameBuilder
{
}
