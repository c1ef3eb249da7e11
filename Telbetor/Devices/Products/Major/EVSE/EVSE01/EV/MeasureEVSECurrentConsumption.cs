/*
 * FindMaxCurrentAndPositon takes 0, then REL_1 to REL_10 take values 1 to 10.
 */
namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.EV;
public enum MeasureEVSECurrentConsumption
{
    FindMaxCurrentAndPositon,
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
