/*
 * Two voltage choices whose stored values, 24 and 45, differ from the numbers in their names.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public enum VoltateEnum : int
    {
        Voltage25 = 24,
        Voltage50 = 45,
    }
}
