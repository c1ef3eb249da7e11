/*
 * Parses a 20-byte slot of the Visual kind, keeping only the tag, the flag byte and a float from
 * bytes 2–5 stored as RLNhidden, which no text property here shows.
 */
using System;
using System.IO;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers
{
    public class VisualMeasureType : CheckMeasureType
    {
        #region Конструктор

        #region VisualMeasureType

        /// <summary>
        /// Null or a wrong length gives tag None, zero flags and zero RLNhidden, without throwing.
        /// </summary>
        public VisualMeasureType(byte[] memoryArray)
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
                RLNhidden = br.ReadSingle();
                return;
            }

            //заполнить данными "ПУСТОТА"
            MeasureType = MemoryMeasureType.None;
            Flags = 0;
        }

        #endregion

        #endregion

        #region Свойства

        #region VisualText

        /// <summary>
        /// A fixed label, independent of the stored bytes.
        /// </summary>
        public string VisualText
        {
            get { return @"VISUAL"; }
        }

        #endregion

        #region RLNhidden

        public float RLNhidden { get; private set; }

        #endregion

        #endregion
    }
}
