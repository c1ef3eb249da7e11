/*
 * Holds the two device names EVS100 and EVS1xx in a static array.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1
{
    public static class EVSE100Consts
    {
        public readonly static string[] EvseMeterDeviceNames = new string[] {
            "EVS100",
            "EVS1xx"
        };
    }
}
