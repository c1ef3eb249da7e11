/*
 * Widens the array read to uint length, buffer size and column count, and adds text for a row
 * description and a column header by number.
 */
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.ElvaLix;
public interface IGetExtendedArrayMeasurements : IGetArrayMeasurements
{
    List<object[]> GetExtendedArrayMeasurements(IdVarEnum idVarType, uint arrayLength, uint arrayBufferSize, uint columnCount);

    string GetRowDescription(uint rowNumber);

    string GetColumnHeader(uint columnNumber);
}
