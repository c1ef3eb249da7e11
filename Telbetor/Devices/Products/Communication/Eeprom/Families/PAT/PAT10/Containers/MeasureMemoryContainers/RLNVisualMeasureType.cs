/*
 * Parses a 20-byte slot of the RLNVisual kind, reading only the tag, the flag byte and one float
 * RLN from bytes 2–5, and formats RLN as a bounded resistance line.
 */
using System;
using System.IO;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers
{
    public class RLNVisualMeasureType : CheckMeasureType
    {
        #region Конструктор

        #region RLNVisualMeasureType

        /// <summary>
        /// Null or a wrong length gives tag None and RLN 0, which RLNText shows as the lower bound.
        /// </summary>
        public RLNVisualMeasureType(byte[]memoryArray)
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
                RLN = br.ReadSingle();
                return;
            }

            //заполнить данными "ПУСТОТА"
            MeasureType = MemoryMeasureType.None;
            Flags = 0;
        }

        #endregion

        #endregion

        #region Свойства

        #region RLN

        public float RLN { get; private set; }

        #endregion

        #region RLNText

        /// <summary>
        /// Four bands: below 10 shows "&lt; " with 10; up to 999, a whole number with no prefix; up
        /// to 4990, the kilo prefix with two decimals (e.g. 1500); above that, "&gt; " with 4990.
        /// NaN fails every comparison and so lands in the last band.
        /// </summary>
        public string RLNText
        {
            get
            {
                if (RLN < 10)
                    return @"R L-N < " + new UnitsPrefixMetric(UnitPrefixEnum.none, 10).TextValue(
                    Units.Ohm, @"{0:F0}");

                if (RLN <= 999)
                    return @"R L-N = " + new UnitsPrefixMetric(UnitPrefixEnum.none, RLN).TextValue(
                    Units.Ohm, @"{0:F0}");

                if (RLN <= 4990)
                    return @"R L-N = " + new UnitsPrefixMetric(UnitPrefixEnum.kilo, RLN).TextValue(
                    Units.Ohm, @"{0:F2}");

                return @"R L-N > " + new UnitsPrefixMetric(UnitPrefixEnum.kilo, 4990).TextValue(
                    Units.Ohm, @"{0:F2}");
            }
        }
        #endregion

        #endregion
    }
}
