/*
 * Byte-sized command codes numbered from 1 in declaration order, CHPHA 1 to CHSYNC 18, with no
 * member for 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.MeasBoard.Enums;

public enum TDR43XCommands : byte
{
    CHPHA = 1,
    CHOFF,
    CHAVG,
    MEAS,
    START,
    STOP,
    GO,
    TEST,
    CHDC,
    CHWIDTH,
    CHIMP,
    CHDIV,
    CHSUPP,
    CHAMP,
    CHBAND,
    CHTUDE,
    CHMASTER,
    CHSYNC,
}
