/*
 * Abstract base holding two raw byte blocks and an unsigned 16-bit power-up counter, all freely
 * settable.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public abstract class CountersContainerBase
{
    public byte[] Free00 { get; set; }
    public byte[] Free01 { get; set; }

    /// <summary>
    /// Number of restarts.
    /// </summary>
    public ushort NumberOfPowersUp { get; set; }
}
