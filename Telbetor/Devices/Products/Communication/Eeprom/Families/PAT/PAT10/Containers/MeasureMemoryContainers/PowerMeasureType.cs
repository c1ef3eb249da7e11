/*
 * Parses a 20-byte slot of the Power kind, using all its bytes in little-endian order: tag, flags,
 * a 16-bit time, a 32-bit limit, then three 4-byte floats named S, U and I.
 */
using System;
using System.IO;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers
{
    public class PowerMeasureType : CheckMeasureType
    {
        #region Конструктор

        #region PowerMeasureType

        /// <summary>
        /// Null or a wrong length leaves tag None and every field at 0, without throwing.
        /// </summary>
        public PowerMeasureType(byte[] memoryArray)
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
                Limit = br.ReadUInt32();
                PowerS = br.ReadSingle();
                PowerU = br.ReadSingle();
                PowerI = br.ReadSingle();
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

        #region Limit

        public UInt32 Limit { get; private set; }

        #endregion

        #region PowerS

        public float PowerS { get; private set; }

        #endregion

        #region PowerU

        public float PowerU { get; private set; }

        #endregion

        #region PowerI

        public float PowerI { get; private set; }

        #endregion

        #region PowerSText

        /// <summary>
        /// Returns a fixed string whatever PowerS holds, so none of the three readings reaches this
        /// text.
        /// </summary>
        public string PowerSText
        {
            get { return @"S=....."; }
        }
        #endregion

        #endregion
    }
}
