/*
 * 0 is idle and 1 is in progress. Completion is 2 or 5 (with UDET), and 4 is UDET alone.
 * Interrupted is 3 in general, while 6 to 11 split interruptions by over or under condition.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public enum IdMeasStateTypeEnum
{
    MEAS_STATE_IDLE = 0,
    MEAS_STATE_IN_PROGRESS = 1,
    MEAS_STATE_COMPLETED = 2,
    MEAS_STATE_INTERRUPTED = 3,
    MEAS_STATE_UDET = 4,
    MEAS_STATE_COMPLETED_UDET = 5,
    MEAS_STATE_INTERRUPTED_OVER_CAPACITANCE = 6,
    MEAS_STATE_INTERRUPTED_OVER_CURRENT = 7,
    MEAS_STATE_INTERRUPTED_OVER_VOLTAGE = 8,
    MEAS_STATE_INTERRUPTED_UNDER_CURRENT = 9,
    MEAS_STATE_INTERRUPTED_UNDER_VOLTAGE = 10,
    MEAS_STATE_INTERRUPTED_OVER_TEMPERATURE = 11
}
