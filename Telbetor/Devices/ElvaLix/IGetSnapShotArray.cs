/*
 * Takes the same arguments as the plain array read but returns SnapShotDataEntry items instead of
 * object arrays.
 */
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.ElvaLix.Containers.SnapShot;

namespace Telbetor.Devices.ElvaLix;

public interface IGetSnapShotArray
{
    List<SnapShotDataEntry> GetSnapShotArray(IdVarEnum idVarType, ushort arrayLength, ushort arrayBufferSize, byte columnCount);
}
