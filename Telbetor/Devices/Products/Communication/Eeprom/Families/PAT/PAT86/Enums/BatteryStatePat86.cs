namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums
{
    /// <summary>
    /// Перечисления возможных состояний батареи
    /// </summary>
    /// <remarks>Возникли сомнения в том, что данный перечень совпадает с перечнем для МРИ</remarks>
    public enum BatteryStatePat86
    {
        /// <summary>
        /// The numeric values match PAT10 BatteryStateEnum for 0–6, 0x10 and 0x20. This enum has no
        /// 255 wait state.
        /// </summary>
        Idle = 0,
        Dead,
        Bargraph0,
        Bargraph25,
        Bargraph50,
        Bargraph75,
        Bargraph100,
        Charging = 0x10,
        Disconnected = 0x20
    }
}
