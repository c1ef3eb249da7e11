/*
 * PWM settings stored as ushort codes; the values are not contiguous, so a cast from an arbitrary
 * number may give no named member.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

public enum PWMEnum : ushort
{
  PWM_902HZ         = 902,

  PWM_888HZ         = 911,
  PWM_446HZ         = 455,
  PWM_223HZ         = 227,
  PWM_111HZ         = 112,
  PWM_50HZ          = 50,
}
