/*
 * Rise-time choices whose integer values are not consecutive: 4, 5 and 10.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public enum RiseTimeEnum : int
    {
        RiseTime4us_10us = 4,
        RiseTime8us_20us = 5,
        RiseTime10us_350us = 10,
    }
}
