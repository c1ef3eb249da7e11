using System;

namespace Telbetor.Devices.ElvaLix.Containers.SnapShot;

/// <summary>
/// A snapshot field with its absolute offset, computed from the sizes of the preceding fields.
/// </summary>
public class SnapShotFieldDefinition
{
    public string Name { get; set; }
    public int Offset { get; set; }

    // Функция, которая умеет читать нужный тип из (byte[], offset)
    public Func<byte[], int, object> ParseFunc { get; set; }
}
