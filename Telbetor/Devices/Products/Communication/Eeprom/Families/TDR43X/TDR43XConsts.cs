using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X
{
    //# Класс: TDR43XConsts
    //# Группа: Обмен
    //# Описание: Константы для работы по обмену
    public static class TDR43XConsts
    {
        //# Свойства: GetUpgradePacketLength
        //# Группа: Обновление программы платы измерения
        //# Значение: 294
        //# Описание: Длина пакета при обмене для обновления платы измерения
        public static UInt16 GetUpgradePacketLength
        {
            // Matches the default bytesPerLine in SaveBytesToHexTextFile, so saved lines line up
            // with upgrade packets.
            get { return 294; }
        }

        //# Свойства: TDR43XMeterDeviceNames
        //# Группа: Наименования приборов
        //# Значение: Массив имен приборов серии 
        //# Описание: Массив имен приборов серии
        public static readonly string[] TDR43XMeterDeviceNames = new string[] { "TDR43X", "TDR430" };
    }
}
