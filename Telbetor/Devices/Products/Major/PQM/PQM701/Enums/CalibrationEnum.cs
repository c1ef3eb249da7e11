namespace Telbetor.Devices.Products.Enums
{
    /// <summary>
    /// PQM-701 measuring channel codes sent after 'C','A'. A current channel code plus 4 selects the
    /// hard-clamp variant (Current_1 = 10 becomes 14), so the flex current codes keep four free codes
    /// above them. Batt (0x42) is the supply channel the controller reads for the supply voltage.
    /// </summary>
    public enum CalibrationEnum
    {
        Voltage_1 = 0x00,
        Voltage_2 = 0x01,
        Voltage_3 = 0x02,
        Voltage_N = 0x03,
        Voltage_1CMRR = 0x04,
        Voltage_2CMRR = 0x05,
        Voltage_3CMRR = 0x06,
        Voltage_NCMRR = 0x07,
        Current_1 = 0x0A,
        Current_2 = 0x0B,
        Current_3 = 0x0C,
        Current_N = 0x0D,
        Voltage_1Offset = 0x20,
        Voltage_2Offset = 0x21,
        Voltage_3Offset = 0x22,
        Voltage_NOffset = 0x23,
        Current_1Offset = 0x24,
        Current_2Offset = 0x25,
        Current_3Offset = 0x26,
        Current_NOffset = 0x27,
        Batt = 0x42
    }
}
