namespace Telbetor.Devices.ElvaLix.Containers;

/// <summary>
/// Order bytes of the frames; the codes the older Eeprom boards share (service 'K', relays 'p',
/// generators 'G', setup 'U', upgrade 'e'/'l', ...) keep their values.
/// </summary>
public enum IdCmdEnum : byte
{
    CMD_MEASURE_NOSCALE_RMSAVG = (byte)'a',
    CMD_CHECK_MEASURE_RMSAVG = (byte)'b',
    CMD_READ_SERVICE_COUNTERS = (byte)'c',
    CMD_DAC_GENERATOR = (byte)'d',
    CMD_CLIRATION_START = (byte)'e',
    CMD_GET_ARRAY_MESUREMENTS = (byte)'g',
    CMD_BL_SAVE_PAGE = (byte)'l',
    CMD_CLIBRATION_DATE = (byte)'l',
    CMD_GET_MEASUREMENTS = (byte)'m',
    CMD_SET_OFFSET = (byte)'n',
    CMD_RELAY = (byte)'p',
    CMD_EVENT = (byte)'E',
    CMD_GENERATORS = (byte)'G',
    CMD_SERVICE = (byte)'K',
    CMD_SET_RELAY = (byte)'P',
    CMD_RELAY_CLEAR_ALL = (byte)'Q',
    CMD_GET_SETUP = (byte)'U',
    CMD_GET_EXTENDED_ARRAY_VALUES = (byte)'X'
}

/// <summary>
/// Second byte of a CMD_RELAY frame.
/// </summary>
public enum CommandsEnum : byte
{
    CHECK_RELAY = (byte)'r',
    CHECK_STATE = (byte)'s',
    SET_STATE = (byte)'S'
}

/// <summary>
/// Second byte of a CMD_GENERATORS frame; ALL_GENERATORS with Off switches every generator off.
/// </summary>
public enum IdGeneratorEnum : byte
{
    ALL_GENERATORS = 0,
    GENERATOR_RCONT = (byte)'c',
    GENERATOR_RISO = (byte)'I',
    GENERATOR_RX = (byte)'x'
}

public enum SwitchStateEnum : byte
{
    Off = 0,
    On = 1
}
