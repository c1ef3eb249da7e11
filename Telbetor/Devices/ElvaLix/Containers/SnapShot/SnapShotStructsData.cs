/*
 * Pairs a snapshot item name with its IdVarEnum value type; both are set through the constructor
 * but stay publicly settable.
 */
namespace Telbetor.Devices.ElvaLix.Containers.SnapShot;

/// <summary>
/// Данные по структуре снапшота
/// </summary>
public class SnapShotStructsData
{
    public string Name { get; set; }
    public IdVarEnum Type { get; set; }

    public SnapShotStructsData(string name, IdVarEnum type)
    {
        Name = name;
        Type = type;
    }
}
