/*
 * Parses a 20-byte measurement slot of the PRcd10mA or PRcd30mA kind, taking the type tag, a flag
 * byte and a 16-bit time, and formats them as one display line. The flag byte selects the x1 or x5
 * multiplier and the 0 or 180 phase shown in the text. The multiplier also sets the cap above
 * which the time is shown as a bound instead of a value.
 */
using System;
using System.IO;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers
{
    public class PRcdMeasureType : CheckMeasureType
    {
        //Bit3 — mul 5
        //Bit2 — Phase 180-degree (1)
        private const int MeasureFlagRcdPhase180 = 0x04;
        private const int MeasureFlagRcdMul5 = 0x08;

        #region Конструктор

        #region PRcdMeasureType

        /// <summary>
        /// Only bytes 0–3 are read (tag, flags and a little-endian 16-bit time); the remaining 16
        /// bytes are ignored. Null or a length other than 20 gives tag None and zeros, without
        /// throwing.
        /// </summary>
        public PRcdMeasureType(byte[] memoryArray)
        {
            //если нужный размер массива достигнут
            if (memoryArray != null && memoryArray.Length == 20)
            {
                //создаем потоки
                var ms = new MemoryStream();
                var bw = new BinaryWriter(ms);
                var br = new BinaryReader(ms);

                bw.Write(memoryArray);
                ms.Position = 0;

                //считываем данные
                MeasureType = (MemoryMeasureType)br.ReadByte();
                Flags = br.ReadByte();
                PRcdTimeResult = br.ReadUInt16();
                return;
            }

            //заполнить данными "ПУСТОТА"
            MeasureType = MemoryMeasureType.None;
            Flags = 0;
        }

        #endregion

        #endregion

        #region Свойства

        #region PRcdTimeResult

        public ushort PRcdTimeResult { get; private set; }

        #endregion

        #region PRcdTimeResultText

        /// <summary>
        /// Order matters: multiplier and phase are appended first, then the current is put in front
        /// and the time appended. For example, PRcd30mA with flags 0x08 and time 25 gives "30mA x5
        /// 0st = " followed by 0.025 formatted with the milli prefix and no decimals. The stored
        /// count is always divided by 1000 before it is passed with the milli prefix.
        /// </summary>
        public string PRcdTimeResultText
        {
            get
            {
                var s = string.Empty;
                s += (Flags & MeasureFlagRcdMul5) == 0 ? @"x1 " : @"x5 ";
                s += (Flags & MeasureFlagRcdPhase180) == 0 ? @"0st " : @"180st ";

                switch (MeasureType)
                {
                    case MemoryMeasureType.PRcd10mA:
                        s = "10mA " + s;
                        if ((Flags & MeasureFlagRcdMul5) == 0)
                        {
                            // x1 shows the value up to 300 and "> " with 300 above it; e.g. 350
                            // gives "> " with 0.3.
                            if (PRcdTimeResult <= 300)
                            {
                                s += "= " + new UnitsPrefixMetric(UnitPrefixEnum.mili, PRcdTimeResult / 1000.0)
                                                  .TextValue(Units.Second, @"{0:F0}");
                            }
                            else
                            {
                                s += "> " + new UnitsPrefixMetric(UnitPrefixEnum.mili, 300 / 1000.0)
                                                  .TextValue(Units.Second, @"{0:F0}");
                            }
                        }
                        else
                        {
                            // With the x5 flag the cap drops to 40, so a stored 41 already shows
                            // as "> " with 0.04.
                            if (PRcdTimeResult <= 40)
                            {
                                s += "= " + new UnitsPrefixMetric(UnitPrefixEnum.mili, PRcdTimeResult / 1000.0)
                                                  .TextValue(Units.Second, @"{0:F0}");
                            }
                            else
                            {
                                s += "> " + new UnitsPrefixMetric(UnitPrefixEnum.mili, 40 / 1000.0)
                                                  .TextValue(Units.Second, @"{0:F0}");
                            }
                        }
                        break;

                    // Same caps as the 10 mA branch; only the prefix text differs.
                    case MemoryMeasureType.PRcd30mA:
                        s = "30mA " + s;
                        if ((Flags & MeasureFlagRcdMul5) == 0)
                        {
                            if (PRcdTimeResult <= 300)
                            {
                                s += "= " + new UnitsPrefixMetric(UnitPrefixEnum.mili, PRcdTimeResult / 1000.0)
                                                  .TextValue(Units.Second, @"{0:F0}");
                            }
                            else
                            {
                                s += "> " + new UnitsPrefixMetric(UnitPrefixEnum.mili, 300 / 1000.0)
                                                  .TextValue(Units.Second, @"{0:F0}");
                            }
                        }
                        else
                        {
                            if (PRcdTimeResult <= 40)
                            {
                                s += "= " + new UnitsPrefixMetric(UnitPrefixEnum.mili, PRcdTimeResult / 1000.0)
                                                  .TextValue(Units.Second, @"{0:F0}");
                            }
                            else
                            {
                                s += "> " + new UnitsPrefixMetric(UnitPrefixEnum.mili, 40 / 1000.0)
                                                  .TextValue(Units.Second, @"{0:F0}");
                            }
                        }
                        break;

                    // Any other tag throws, including None from a rejected array, so this getter
                    // must only be read on a PRcd10mA or PRcd30mA slot.
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                return s;
            }
        }
        #endregion

        #endregion
    }
}
