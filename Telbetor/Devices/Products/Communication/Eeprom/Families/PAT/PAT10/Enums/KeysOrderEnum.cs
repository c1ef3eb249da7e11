/*
 * Each value is a single bit: Start 1, Stop 2, Pass 4 and Fail 8, with No as 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums
{
    /// <summary>
    /// Идентификаторы нажатия кнопок.
    /// </summary>
    public enum KeysOrderEnum : int
    {
        No = 0,
        Start,
        Stop,
        Pass = 4,
        Fail = 8
    }
}
