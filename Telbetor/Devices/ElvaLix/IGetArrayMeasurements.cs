/*
 * Reads an array variable as a list of object arrays, with its sizes limited to ushort and byte
 * ranges.
 */
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.ElvaLix;
public interface IGetArrayMeasurements
{
    List<object[]> GetArrayMeasurements(IdVarEnum idVarType, ushort arrayLength, ushort arrayBufferSize, byte columnCount);
}
