/*
 * Numeric codes for a cross-control board: relays, socket options and one state id.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard.Enums
{
    public enum RelayId
    {
        /// <summary>
        /// REL_K1 is 0, so each value is the relay number minus one, and REL_K14 is 13.
        /// </summary>
        REL_K1,
        REL_K2,
        REL_K3,
        REL_K4,
        REL_K5,
        REL_K6,
        REL_K7,
        REL_K8,
        REL_K9,
        REL_K10,
        REL_K11,
        REL_K12,
        REL_K13,
        REL_K14
    }

    public enum SocketOptions
    {
        SOCKET_NONE,
        SOCKET_MPI,
        SOCKET_PAT
    }

    public enum StateId
    {
        RELAY_EN
    }
}
