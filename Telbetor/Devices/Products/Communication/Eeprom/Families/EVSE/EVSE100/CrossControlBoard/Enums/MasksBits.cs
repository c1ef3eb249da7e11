namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.MasksBits;

/// <summary>
/// State of an EVSE task on the cross-control board (TASK_EVSE_STATUS): values above
/// EvseMeasureInProgress mean the task has finished.
/// </summary>
public enum EvseTaskStatusEnum : byte
{
    EvseMeasureNone = 0,
    EvseMeasureInProgress = 1,
    EvseMeasureFinished = 2
}

/// <summary>
/// Helper relay settings sent to the cross-control board as socket options (CrossSetRelays), after
/// the last SocketOptions value.
/// </summary>
public enum EvseMhControllerOptions : byte
{
    SOCKET_HELPER_RELAY_OFF = 0x33,
    SOCKET_HELPER_RELAY_ON = 0x34,
    SOCKET_DOUBLE_HELPER_OFF = 0x35,
    SOCKET_DOUBLE_HELPER_ON = 0x36
}
