/*
 * Describes one field by name, byte size and a parser that takes a buffer and an offset.
 */
using System;

namespace Telbetor.Devices.ElvaLix.Containers.SnapShot;

public class SnapShotFieldDefinitionHelper
{
    public string Name { get; set; }
    public int Size { get; set; }
    public Func<byte[], int, object> ParseFunc { get; set; }
}
