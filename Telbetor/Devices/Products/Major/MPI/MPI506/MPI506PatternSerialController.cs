using System;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;

namespace Telbetor.Devices.Products.Major.MPI.MPI506
{
    /// <summary>
    /// Controller of the MPI-506 family products; the constructor fills the memory map from the
    /// Coefficients enum, each member name mapping to its address.
    /// </summary>
    public class MPI506PatternSerialController :
        MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>
    {
        public MPI506PatternSerialController()
        {
            foreach (Coefficients memLocation in Enum.GetValues(typeof(Coefficients)))
            {
                DeviceParameterMemoryLocation.Add(Enum.GetName(typeof(Coefficients), memLocation), (ushort)memLocation);
            }
        }
    }
}
