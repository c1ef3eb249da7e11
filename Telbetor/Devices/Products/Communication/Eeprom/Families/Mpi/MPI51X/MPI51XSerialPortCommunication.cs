/*
 * Reads the device setup area in blocks and builds a SetupContainerMPI51X from it; all other
 * behaviour comes from the MPIMP1 serial communication.
 */
using System;
using System.Linq;

using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X;

/// <summary>
/// MPI-51X — implementation of the serial port communication with device
/// </summary>
public class MPI51XSerialPortCommunication<TFrameBuilder> : MPIMP1SerialPortCommunication<TFrameBuilder>
    where TFrameBuilder : MeasBoard.MPI51XMBFrameBuilder, new()
{
    internal override SetupContainerBase GetSetup()
    {
        Byte[] setup = null;

        Int32 blockSize = 149;
        Int32 remainingBytesCount = SetupContainerMPI51X.Size;
        Int32 blockNumber = 0;

        // With Size 254 and blocks of 149, the loop sends two requests: offset 0 with length 149,
        // then offset 149 with length 105. remainingBytesCount drops to 105 and then to -44, which
        // ends the loop.
        while (remainingBytesCount > 0)
        {
            Int32 length = Math.Min(remainingBytesCount, blockSize);
            remainingBytesCount -= blockSize;

            var frame = FrameBuilder.CreateGetSetupFrame((UInt16)(blockNumber * blockSize), (UInt16)length);
            CommunicateWithCrcConfirmation(frame, ReadTotalTimeoutConstant, 0);

            // The FrameRootReceived bytes from each exchange are appended in order. If their total
            // differs from Size, the SetupContainerMPI51X constructor throws.
            setup = setup == null ? FrameRootReceived : setup.Concat(FrameRootReceived).ToArray();
            blockNumber++;
        }

        return new SetupContainerMPI51X(setup);
    }

    public MPI51XSerialPortCommunication()
    {
    }
}
