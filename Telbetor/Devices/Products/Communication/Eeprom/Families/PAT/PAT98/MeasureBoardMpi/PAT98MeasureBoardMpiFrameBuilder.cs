using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.MeasureBoardMpi;

/// <summary>
/// Same frame format as the MPI-MP1 measuring board builder. Only the node addresses differ: this
/// host is node 1 and the PAT-98's MPI measuring board is node 5 (the PAT board is 2, the cross
/// control board 3, the charger board 4 and the flash test board 6).
/// </summary>
public class PAT98MeasureBoardMpiFrameBuilder : MPIMP1FrameBuilder
{
    protected override byte IBProtocolNodeOwnAddress => 1;
    protected override byte IBProtocolReceiverAddress => 5;
}
