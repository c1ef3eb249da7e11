/*
 * ALL_PATHS is 0, and REL_1 to REL_10 take 1 to 10, the same numbers as RelaysEnum.
 */
namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.EV;
public enum MeasurePathResistanceEnum
{
    ALL_PATHS,
    REL_1,
    REL_2,
    REL_3,
    REL_4,
    REL_5,
    REL_6,
    REL_7,
    REL_8,
    REL_9,
    REL_10
}
