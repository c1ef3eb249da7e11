/*
 * Meter models as ushort codes 256 to 262, with NOTDEFINE at 65535, the ushort maximum;
 * DefaultValue is metadata only, so default(MeterType) is still 0, which no member names.
 */
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

[DefaultValue(MeterType.NOTDEFINE)]
public enum MeterType : ushort
{
  MRU106      = 262,          //MRU-106
  MRU105      = 261,          //MRU-105-PQM-WAVIO
  MRU103      = 259,          //MRU-103
  MRU102      = 258,          //MRU-102
  MRU101      = 257,          //MRU-101
  MRU100      = 256,          //MRU-100
  NOTDEFINE   = 65535         //Not define
}
