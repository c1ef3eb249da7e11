/*
 * Single-bit generator flags: voltage on bits 0, 1 and 6, frequency on bits 2, 4 and 5; bit 3
 * (value 8) is unused. ReGeneratorSettings names the allowed bit unions of these flags as ints.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;

public enum ReGeneratorConsts
{
  Un25V = 0x01 << 0,
  Un50V = 0x01 << 1,
  Freq0_5Hz = 0x01 << 2,
  Freq125Hz = 0x01 << 4,
  Freq150Hz = 0x01 << 5,
  UnRcdAev = 0x01 << 6
};

//Maski bitowe dla ReGenerator.Settings
public enum ReGeneratorSettings
{
  /// <summary>
  /// The int cast is needed because OR-ing two ReGeneratorConsts yields a ReGeneratorConsts, not an
  /// int; for example Un25V|Freq125Hz is 1|16 = 17, and Un50V150Hz is 2|32 = 34.
  /// </summary>
  Un25V125Hz = (int)(ReGeneratorConsts.Un25V | ReGeneratorConsts.Freq125Hz),
  Un50V125Hz = (int)(ReGeneratorConsts.Un50V | ReGeneratorConsts.Freq125Hz),
  Un25V150Hz = (int)(ReGeneratorConsts.Un25V | ReGeneratorConsts.Freq150Hz),
  Un50V150Hz = (int)(ReGeneratorConsts.Un50V | ReGeneratorConsts.Freq150Hz),
  Un25V0_5Hz = (int)(ReGeneratorConsts.Un25V | ReGeneratorConsts.Freq0_5Hz),
  Un50V0_5Hz = (int)(ReGeneratorConsts.Un50V | ReGeneratorConsts.Freq0_5Hz),
  /// <summary>
  /// These three-flag unions work out as 1|16|4 = 21 and 1|32|4 = 37.
  /// </summary>
  Un25V125Hz0_5Hz = (int)(ReGeneratorConsts.Un25V | ReGeneratorConsts.Freq125Hz | ReGeneratorConsts.Freq0_5Hz),
  Un25V150Hz0_5Hz = (int)(ReGeneratorConsts.Un25V | ReGeneratorConsts.Freq150Hz | ReGeneratorConsts.Freq0_5Hz),
  /// <summary>
  /// UnRcdAev0_5Hz is 64|4 = 68, and the next two are 84 and 100.
  /// </summary>
  UnRcdAev0_5Hz = (int)(ReGeneratorConsts.UnRcdAev | ReGeneratorConsts.Freq0_5Hz),
  UnRcdAev125Hz0_5Hz = (int)(ReGeneratorConsts.UnRcdAev | ReGeneratorConsts.Freq125Hz | ReGeneratorConsts.Freq0_5Hz),
  UnRcdAev150Hz0_5Hz = (int)(ReGeneratorConsts.UnRcdAev | ReGeneratorConsts.Freq150Hz | ReGeneratorConsts.Freq0_5Hz),
};
