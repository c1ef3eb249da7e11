/*
 * Parses a 20-byte slot of the Riso250V or Riso500V kind, using all its bytes in little-endian
 * order: tag, flags, a 16-bit time, a 32-bit limit, then three floats R, U and I. The text
 * properties scale the limit and the reading to the mega prefix and choose the number of decimals
 * by size.
 */
using System;
using System.IO;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers
{
    public class RisoMeasureType : CheckMeasureType
    {
        #region Конструктор

        #region RisoMeasureType

        /// <summary>
        /// Null or a wrong length gives tag None and zeros, without throwing.
        /// </summary>
        public RisoMeasureType(byte[] memoryArray)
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
                LimitkOhm = br.ReadUInt32();
                RisoR = br.ReadSingle();
                RisoU = br.ReadSingle();
                RisoI = br.ReadSingle();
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

        #region LimitkOhm

        public UInt32 LimitkOhm { get; private set; }

        #endregion

        #region LimitkOhmText

        /// <summary>
        /// The limit is multiplied by 1000 before being passed with the mega prefix. Up to 9990 it
        /// keeps two decimals and above that one; e.g. 1000 becomes 1,000,000 shown with the mega
        /// prefix and two decimals.
        /// </summary>
        public string LimitkOhmText
        {
            get
            {
                if (LimitkOhm <= 9990)
                    return @"Limit = " +
                           new UnitsPrefixMetric(UnitPrefixEnum.mega, LimitkOhm * 1000.0).TextValue(
                               Units.Ohm, @"{0:F2}");

                return @"Limit = " +
                       new UnitsPrefixMetric(UnitPrefixEnum.mega, LimitkOhm * 1000.0).TextValue(
                           Units.Ohm, @"{0:F1}");
            }
        }
        #endregion

        #region RisoR

        public float RisoR { get; private set; }

        #endregion

        #region RisoRText

        /// <summary>
        /// RisoR is passed unscaled. Up to 9.99e6 it gets two decimals, up to 9.99e7 one, and above
        /// that "&gt; " with 9.99e7. NaN fails both tests and also shows the bound.
        /// </summary>
        public string RisoRText
        {
            get
            {
                if (RisoR <= 9990 * 1000.0)
                {
                    return @"RISO = " +
                           new UnitsPrefixMetric(UnitPrefixEnum.mega, RisoR).TextValue(Units.Ohm,
                                @"{0:F2}");
                }
                if (RisoR <= 9990 * 10000.0)
                {
                    return @"RISO = " +
                           new UnitsPrefixMetric(UnitPrefixEnum.mega, RisoR).TextValue(Units.Ohm,
                                @"{0:F1}");
                }
                return @"RISO > " +
                       new UnitsPrefixMetric(UnitPrefixEnum.mega, 9990 * 10000.0).TextValue(Units.Ohm,
                            @"{0:F1}");
            }
        }

        #endregion

        #region RisoU

        public float RisoU { get; private set; }

        #endregion

        #region RisoI

        public float RisoI { get; private set; }

        #endregion

        #endregion
    }
}
