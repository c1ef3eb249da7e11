/*
 * Numbers the error kinds an Re measurement result can carry, from 0 to 16 with no gaps; each
 * trailing comment gives a matching constant name.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public enum ReMeasureContainterError : int
    {
        TemperatureError = 0,   // ERROR_TMP_BH
        VoltageOverflow = 1,    // ERROR_OVF
        Noise = 2,  // ERROR_NOISE
        Limit = 3, // ERROR_LIMIT
        BatteryDead = 4,    // "Dead Battery
        ErrorState = 5,    // StateControlError

        /// <summary>
        /// Values 6 to 12 cover the temperature, overflow per electrode pair, low clamp current and
        /// missing clamp cases.
        /// </summary>
        TemperatureTooHigh_Re = 6,  // ERROR_TMP_BH_Re
        ResistanceTooHighRs_Re = 7, // ERROR_OVF_Rs_Re
        ResistanceTooHighRh_Re = 8, // ERROR_OVF_Rh_Re
        ResistanceTooHighRhRs_Re = 9,   // ERROR_OVF_RhRs_Re
        ResistanceTooHighRe = 10,   // ERROR_OVF_Re
        CurrentTooLow_Clamps = 11,  // ERROR_LOW_I
        ClampsNotConnected = 12,    // ERROR_CLAMPS_NOT_CONNECTED

        /// <summary>
        /// Values 13 to 16 flag resistances above the fixed limits written into each member name.
        /// </summary>
        ResistanceRsExceeded1000Ohm = 13,   // ERROR_Rs_GT_1000_Ohm
        ResistanceRhExceeded1000Ohm = 14,   // ERROR_Rh_GT_1000_Ohm
        ResistanceRhRsExceeded1000Ohm = 15, // ERROR_RhRs_GT_1000_Ohm
        ResistanceEsEExceeded10Ohm = 16,    // ERROR_EsE_GT_10_Ohm
    }
}
