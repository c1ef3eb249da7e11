/*
 * Reuses the MPIMP1 frame format but sets this node's own address to MAIN_CONTROLLER and the
 * receiver to MEAS_BOARD.
 */
using System;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard;

public class MPI51XMBFrameBuilder : MPIMP1FrameBuilder
{
    protected override Byte IBProtocolNodeOwnAddress => (Byte)Enums.MpiIbProtocolNodeAddresses.MAIN_CONTROLLER;

    protected override Byte IBProtocolReceiverAddress => (Byte)Enums.MpiIbProtocolNodeAddresses.MEAS_BOARD;
}
