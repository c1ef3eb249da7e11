/*
 * Holds one shared static list of three device name strings: MPI51X, MPI515 and MPI516.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X;

public static class MPI51XConsts
{
    public static readonly List<string> MPI51XMeterDeviceNames = new()
    {
        "MPI51X", "MPI515", "MPI516"
    };
}
