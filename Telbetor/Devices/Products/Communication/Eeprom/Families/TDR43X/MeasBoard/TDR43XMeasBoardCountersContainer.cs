using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using System;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.MeasBoard
{
    //# Класс: TDR43XMeasBoardCountersContainer
    //# Группа: Контейнеры данных
    //# Описание: Контейнер с данными счетчиков
    public class TDR43XMeasBoardCountersContainer : CountersContainerBase
    {
        //# Метод: TDR43XMeasBoardCountersContainer
        //# Группа: Контейнеры данных
        //# Описание: Конструктор контейнера с данными счетчиков
        public TDR43XMeasBoardCountersContainer(byte[] frame)
        {
            // A null frame leaves all counters at their default values instead of throwing.
            if (frame == null)
            {
                return;
            }

            // The frame must be exactly Size (40) bytes long, otherwise parsing is rejected.
            if (frame.Length != Size)
            {
                throw new ArgumentOutOfRangeException();
            }
            MemoryStream memoryStream = new MemoryStream();
            BinaryReader reader = new BinaryReader(memoryStream);
            BinaryWriter writer = new BinaryWriter(memoryStream);

            writer.Write(frame);

            memoryStream.Position = 0;

            // Reads a 2-byte little-endian counter followed by 6 and 32 reserved bytes, which adds
            // up to 40.
            NumberOfPowersUp = reader.ReadUInt16();
            Free00 = reader.ReadBytes(6);
            Free01 = reader.ReadBytes(32);
        }

        //# Свойства: Size
        //# Группа: Размеры
        //# Значение: 40
        //# Описание: Длина контейнера для парсинга из памяти
        public static Int32 Size
        {
            get { return 2 + 6 + 32; }
        }


    }
}
