/*
 * Meter state codes held as plain int values in numbered bands with gaps between them, so the kind
 * of a state follows from a range check on its number. Some names are aliases that share a value
 * with another member (None with Idle, Hazard with HazardsIndexStart). Value-to-name lookups such
 * as ToString can return either alias, and Enum.GetValues lists each shared value twice.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

/// <summary>
/// The states fall into bands: 0 to 12 are operating states, 50 to 99 are hazards, 100 to 126 are
/// alerts and errors, 128 to 135 are warnings, 140 to 143 are flash test alerts, and 200 is
/// calibration.
/// </summary>
public enum MeterState
{
    Idle                                 = 0,
    Udet                                 = 1,
    Temperature                          = 2,
    Update                               = 3,
    Error                                = 4,
    Measure                              = 5,
    PreMeasure                           = 6,

    /// <summary>
    /// None: no state reported, the same value as Idle. 7 to 12: the MPI measuring boards preparing
    /// their channels and putting out the RCD or Z-loop measurement.
    /// </summary>
    None                                 = Idle,
    PrepareClampChannel                  = 7,
    OutRcd                               = 8,
    PrepareCurrentChannel                = 9,
    PrepareVoltageChannel                = 10,
    OutZloop                             = 11,
    RestaurePrepareClampChannel          = 12,

    Hazard                               = 50,
    TurnOnRcd                            = 51,
    TurnOnPrcd                           = 52,
    IpAdapterConnect                     = 53,
    IpAdapterDisconnect                  = 54,
    UserValidate                         = 55,
    ObjectShortCircuit                   = 56,
    ObjectDisconnected                   = 57,
    HazardIncorrectLN                    = 58,
    HazardIncorrectLPe                   = 59,
    HazardIncorrectNPe                   = 60,
    HazardTooHighVoltage                 = 61,
    HazardIncorrectUTouch                = 62,
    HazardHazardouseVoltage              = 63,
    HazardAdapter                        = 64,
    HazardIncorrectPe                    = 65,
    HazardIncorrectCpStateCD             = 66,
    HazardIncorrectCpStateA              = 67,
    HazardIncorrectCpStateB              = 68,
    HazardIncorrectMainsVoltage          = 69,
    HazardIncorrectCpStateC              = 70,
    HazardIncorrectCpStateD              = 71,
    HazardUdet                           = 72,
    HazardTemperature                    = 73,
    TurnOnDut                            = 74,
    HazardWaitConnectWires               = 75,

    /// <summary>
    /// Hazards met during a measurement (charging stations), from HazardVoltageUdop to
    /// HazardFuseBlow.
    /// </summary>
    HazardVoltageUdop                    = 76,
    /// <summary>
    /// This is the last named hazard, so 78 to 99 are unnamed. A cast of one of those numbers gives
    /// a value that Enum.IsDefined rejects but that still passes a HazardsIndexStart to
    /// HazardsIndexStop range check.
    /// </summary>
    HazardFuseBlow                       = 77,

    RpeGeneratorFailed                   = 100,
    Warning1                             = 101,
    /// <summary>
    /// 102 and 103 are unnamed between Warning1 and Warning4, so ToString on them prints the bare
    /// number.
    /// </summary>
    Warning4                             = 104,
    NoMains                              = 105,
    BatteryDead                          = 106,
    IncorrectMeasure                     = 107,
    ErrorU                               = 108,
    ErrorF                               = 109,
    ZErr0                                = 110,
    IncorrectAdapter                     = 111,
    Err1                                 = 112,
    /// <summary>
    /// The names shared with the hazard band line up by +55 only from IncorrectLN to IncorrectPe
    /// (58 gives 113, through 65 gives 120). The CP-state and mains-voltage pairs break this:
    /// HazardIncorrectMainsVoltage is 69 but AlertIncorrectMainsVoltage is 121, and 66 plus 55
    /// lands on AlertIncorrectMainsVoltage rather than AlertIncorrectCpStateCD.
    /// </summary>
    AlertIncorrectLN                     = 113,
    AlertIncorrectLPe                    = 114,
    AlertIncorrectNPe                    = 115,
    AlertTooHighVoltage                  = 116,
    AlertIncorrectUTouch                 = 117,
    AlertHazardouseVoltage               = 118,
    AlertAdapter                         = 119,
    AlertIncorrectPe                     = 120,
    AlertIncorrectMainsVoltage           = 121,
    AlertIncorrectCpStateCD              = 122,
    AlertIncorrectCpStateA               = 123,
    AlertIncorrectCpStateB               = 124,
    AlertIncorrectCpStateC               = 125,
    AlertIncorrectCpStateD               = 126,


    /// <summary>
    /// Warnings begin at 128 with 127 unnamed; 136 to 139 are also unnamed before the flash test
    /// alerts.
    /// </summary>
    WarningHardwareOverCurrent           = 128,
    WarningShortCircuit                  = 129,
    WarningVoltLnTooHigh                 = 130,
    WarningTnVoltNpeTooHigh              = 131,
    WarningItVoltNpeIncorrect            = 132,
    WarningVoltBadFreq                   = 133,
    WarningVoltSupply                    = 134,
    WarningVoltLnInv                     = 135,

    /// <summary>
    /// Alerts of the flash (high voltage) test.
    /// </summary>
    AlertShortCircuit                    = 140,
    AlertOverloadPTG                     = 141,
    AlertOverCapacitance                 = 142,
    AlertInterruptedByVoltage            = 143,

    /// <summary>
    /// Calibration at 200 lies outside every other band.
    /// </summary>
    Calibration                          = 200,
    
    /// <summary>
    /// Inclusive bounds of the hazard band, used as range markers rather than states: 50 is also
    /// Hazard, and 99 has no other name.
    /// </summary>
    HazardsIndexStart                    = 50,
    HazardsIndexStop                     = 99,
}
