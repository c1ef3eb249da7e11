namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums
{
    /// <summary>
    /// Состояние батареи.
    /// </summary>
    public enum BatteryStateEnum : int
    {
        /// <summary>
        /// Values 0–6 describe the charge level. Charging = 16 and Disconnected = 32 are single
        /// bits outside that range.
        /// </summary>
        BatteryIdle,
        BatteryDead,
        Battery0,
        Battery25,
        Battery50,
        Battery75,
        Battery100,
        /// <summary>
        /// The battery reports a fault; the next level value after Battery100.
        /// </summary>
        BatteryError,
        BatteryCharging = 16,
        BatteryDisconnected = 32,
        /// <summary>
        /// 255 is the largest byte value. The other members also fit in a byte.
        /// </summary>
        BatteryWait = 255
    }
}
