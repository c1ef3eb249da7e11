using System.ComponentModel;

namespace Telbetor.Devices.ElvaLix.Enum;

/// <summary>
/// Enum представляющий измерительные платы для устройства MPI-500/500 PQ/540/521
/// </summary>
public enum MeasureBoard
{
    /// <summary>
    /// Main measureboard
    /// </summary>
    [Description("Main measureboard")] MB = 0,
    /// <summary>
    /// Values after MB are implicit, so MB_PAT is 1 and FT is 5; reordering changes every later
    /// number.
    /// </summary>
    [Description("Appliance tester measureboard")] MB_PAT,
    [Description("Automotive tester measureboard")] MB_MPI,
    [Description("EMC expansion board")] CC,
    [Description("EV charger tester expansion board")] CU,
    [Description("Photovoltaic tester expansion board")] FT
}

/// <summary>
/// Enum представляющий протоколы связи используемые приборами E-Telbetor блока legacy
/// </summary>
public enum Protocol
{
    /// <summary>
    /// Legacy is 0, so an unset Protocol value reads as Legacy.
    /// </summary>
    [Description("Используется протокол легаси")]
    Legacy = 0,
    [Description("Используется протокол новый протокол IbProtocol")]
    IbProtocol = 1
}
