/*
 * Parses a 20-byte slot of the Rpe200mA or Rpe10A kind, using all its bytes in little-endian
 * order: tag, flags, a 16-bit time, a 32-bit limit, then three floats R, U and I. It formats the
 * limit and the reading for display, with ranges that depend on which of the two tags the slot
 * carries.
 */
using System;
using System.IO;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers
{
    public class RpeMeasureType : CheckMeasureType
    {
        #region Конструктор

        #region RpeMeasureType

        /// <summary>
        /// Null or a wrong length gives tag None and zeros; RpeRText then throws for such a slot.
        /// </summary>
        public RpeMeasureType(byte[] memoryArray)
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
                Time = br.ReadUInt16();
                LimitmOhm = br.ReadUInt32();
                RpeR = br.ReadSingle();
                RpeU = br.ReadSingle();
                RpeI = br.ReadSingle();
                return;
            }

            //заполнить данными "ПУСТОТА"
            MeasureType = MemoryMeasureType.None;
            Flags = 0;
            Time = 0;
        }

        #endregion

        #endregion

        #region Свойства

        #region LimitmOhm

        public UInt32 LimitmOhm { get; private set; }

        #endregion

        #region LimitmOhmText

        /// <summary>
        /// Divides the stored limit by 1000 and shows it with no prefix and two decimals; e.g. 300
        /// gives 0.3 formatted as F2.
        /// </summary>
        public string LimitmOhmText
        {
            get
            {
                return @"Limit = " + new UnitsPrefixMetric(UnitPrefixEnum.none, LimitmOhm / 1000.0).TextValue(
                    Units.Ohm, @"{0:F2}");
            }
        }
        #endregion

        #region RpeR

        public float RpeR { get; private set; }

        #endregion

        #region RpeRText

        /// <summary>
        /// For Rpe10A: up to 0.999, three decimals; up to 1.99, two; above that, "&gt; " with 1.99.
        /// For Rpe200mA: up to 19.99, two decimals; above that, "&gt; " with 19.99, so 25.4 shows
        /// the 19.99 bound. NaN fails every test and shows the bound. Any other tag throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string RpeRText
        {
            get
            {
                if (MeasureType == MemoryMeasureType.Rpe10A)
                {
                    if (RpeR <= 0.999)
                    {
                        return @"RPE = " + new UnitsPrefixMetric(UnitPrefixEnum.none, RpeR).TextValue(
                                Units.Ohm, @"{0:F3}");
                    }
                    if (RpeR <= 1.99)
                    {
                        return @"RPE = " + new UnitsPrefixMetric(UnitPrefixEnum.none, RpeR).TextValue(
                                Units.Ohm, @"{0:F2}");
                    }

                    return @"RPE > " + new UnitsPrefixMetric(UnitPrefixEnum.none, 1.99).TextValue(
                            Units.Ohm, @"{0:F2}");
                }

                if (MeasureType == MemoryMeasureType.Rpe200mA)
                {
                    if (RpeR <= 19.99)
                    {
                        return @"RPE = " + new UnitsPrefixMetric(UnitPrefixEnum.none, RpeR).TextValue(
                                Units.Ohm, @"{0:F2}");
                    }

                    return @"RPE > " + new UnitsPrefixMetric(UnitPrefixEnum.none, 19.99).TextValue(
                            Units.Ohm, @"{0:F2}");
                }

                throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        #region RpeU

        public float RpeU { get; private set; }

        #endregion

        #region RpeI

        public float RpeI { get; private set; }

        #endregion

        #endregion
    }
}
