/*
 * Plain holder pairing a name with an offset and a value, both kept as untyped objects.
 */
namespace Telbetor.Devices.ElvaLix.Containers.SnapShot;

public class SnapShotDataEntry
{
    public object Offset { get; set; }
    public string Name { get; set; }
    public object Value { get; set; }
}
