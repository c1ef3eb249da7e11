using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Emc;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98;

/// <summary>
/// EMC controller of the MPI measuring board of the PAT-9x meters; the board runs the MPI-MP1
/// board's EMC tests.
/// </summary>
public class PAT9XMPIEmcController : MPIMP1EmcController
{
    public PAT9XMPIEmcController(PAT86.Interfaces.IStatus status, IDiscoverableDeviceController discoverableDeviceController)
        : base(status, discoverableDeviceController)
    {
    }
}
