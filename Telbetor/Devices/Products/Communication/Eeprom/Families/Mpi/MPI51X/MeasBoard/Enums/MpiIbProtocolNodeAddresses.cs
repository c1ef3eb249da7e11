namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;

/// <summary>
/// IB-protocol node addresses of the MPI meters: the main controller (the computer's side) and
/// the MPI measuring board, as the PAT98 MPI measuring board frame builder addresses it.
/// </summary>
public enum MpiIbProtocolNodeAddresses : byte
{
    MAIN_CONTROLLER = 0x01,
    MEAS_BOARD = 0x05
}
