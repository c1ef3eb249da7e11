/*
 * Control byte values; several members share values, since MRU_PREC_DUZA and MRU_UI are both 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

public enum MeasurementControls : byte
{
  MRU_ADC                 = 0x04,

  MRU_PREC_DUZA           = 0,
  MRU_PREC_MALA           = 1,

  MRU_OFFSET              = 0x80,
  /// <summary>
  /// 0x80 + 0x10 is 0x90, which equals MRU_OFFSET | MRU_UI_CEGI because the two bits do not
  /// overlap.
  /// </summary>
  MRU_OFFSET_CEGI         = 0x80 + 0x10,

  MRU_UI                  = 0,
  MRU_UI_CEGI             = 0x10,
}
