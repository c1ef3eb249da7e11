/*
 * Values run from 0 to 8 in declaration order, so the default is Socket and None is 8.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    /// <summary>
    /// Метод измерения
    /// </summary>
    public enum MeasureMethod : int
    {
        Socket,
        ProbeToSocket,
        ProbeToProbe,
        SocketLnToW,
        SocketPeToW,
        SocketToW1,
        SocketToW2,
        IEC,
        None
    }
}
