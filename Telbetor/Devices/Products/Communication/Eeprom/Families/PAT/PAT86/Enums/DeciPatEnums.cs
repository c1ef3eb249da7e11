namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums
{
    /// <summary>
    /// Приставки в системе DeciPAT
    /// </summary>
    public enum DeciPatPrefix
    {
        /// <summary>
        /// Prefixes go up in steps of 1000, with none = 3. For example mega = 5 means 1000^(5−3) =
        /// 10^6.
        /// </summary>
        nano,
        micro,
        mili,
        none,
        kilo,
        mega,
        giga,
        tera
    }


    /// <summary>
    /// Единицы измерения в системе DeciPAT
    /// </summary>
    public enum DeciPatUnit
    {
        /// <summary>
        /// Each unit sets only the high four bits (0x10–0xD0). The low four bits stay zero, which
        /// leaves room for a value from 0 to 15.
        /// </summary>
        None = 0,
        Volt = 0x10,
        Ampere = 0x20,
        Ohm = 0x30,
        Hz = 0x40,
        Watt = 0x50,
        VA = 0x60,
        var = 0x70,
        Percent = 0x80,
        Second = 0x90,
        Meter = 0xA0,
        Henry = 0xB0,
        VoltAc = 0xC0,
        VoltDc = 0xD0
    }

    /// <summary>
    /// Вспомогательное перечисение для обозначения типа значения /подтипа
    /// </summary>
    /// <remarks>
    /// Хелпер для преобразования измеренного значения из десипат-индекса в вольты
    /// </remarks>
    public enum DeciPatValueType
    {
        /// <summary>
        /// Vac = 0 and Vdc = 1 select the subtype. They do not match the DeciPatUnit codes 0xC0 and
        /// 0xD0.
        /// </summary>
        Vac=0,
        Vdc=1
        
    }
}
