/*
 * Numbers the snapshot structure versions; VERSION_1 is the only one.
 */
namespace Telbetor.Devices.ElvaLix.Containers.SnapShot;

public enum SnapShotStructureVersionsEnum
{
    /// <summary>
    /// Numbering starts at 1, so the default value zero names no version.
    /// </summary>
    VERSION_1 = 1,
}
