namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MICRS485
{
    /// <summary>
    /// Modbus register addresses for the MICRS485 meter, laid out in blocks of hundreds:
    /// identification from 0, voltage at 100 and 102, working parameters 200 to 207, address and
    /// baud rate at 250 and 260, resistance corrections at 300 to 303, control at 400, 410 and 411,
    /// and readings from 420 to 520, with the reset at 550.
    /// </summary>
    public enum MICRSRegisters : int
    {
        MeterName = 0x0000,
        MeterHardwareVersion = 0x0008,

        VoltageAVG = 0x0064,
        VoltageRMS = 0x0066,

        WorkingParameterAutoRange = 0x00C8,
        WorkingParameterCapacityMeasure = 0x00C9,
        WorkingParameterMeasureFunction = 0x00CA,
        WorkingParameterTimeBetweenMeasumerents = 0x00CB,
        WorkignParameterAutoOffTime = 0x00CC,
        WorkingParameterCapacityMeasureMethod = 0x00CD,
        WorkingParameterCapacityMeasureVoltage = 0x00CE,
        WorkingParameterRisoMeasureVoltage = 0x00CF,

        MeterAddress = 0x00FA,
        Baudrate = 0x0104,


        ResistanceCorrectionRS = 0x012c,
        ResistanceCorrecrtionRP = 0x012e,

        /// <summary>
        /// These four alias ResistanceCorrectionRS and ResistanceCorrecrtionRP, naming each 16-bit
        /// register of the two-register values so the halves can be addressed one at a time.
        /// </summary>
        ResistenaceCorrectionRS_MSB = 0x012C,       // MSB moved register
        ResistenaceCorrectionRS_LSB = 0x012D,       // LSB moved register
        ResistenaceCorrectionRP_MSB = 0x012E,       // MSB moved register
        ResistenaceCorrectionRP_LSB = 0x012F,       // LSB moved register

        
        InOutSetting = 0x0190,

        StartStopMeasure = 0x19A,
        StatusByte = 0x019B,

        ReadingCapacity = 0x01A4,
        ReadingResistance = 0x01F4,
        ReadingVoltage = 0x01F6,
        ReadingCurrent = 0x01F8,
        ReadingResultFlagA = 0x01FA,
        ReadingResultFlagB = 0x01FB,

        ReadingStatusFlags = 0x0208,

        MeterReset = 0x0226,
    }
}
