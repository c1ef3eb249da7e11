/*
 * Holds four device names: the two in EVSE100Consts plus their EVSE-prefixed forms.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1
{
    public static class MPIMP1Consts
    {
        public readonly static string[] EvseMeterDeviceNames = new string[] {
            "EVS100",
            "EVS1xx",
            "EVSE100",
            "EVSE1xx"
        };
    }
}
