/*
 * Codes for the control register that start, interrupt or query device operations. The stage 1
 * codes 0x0001 to 0x0004 start initial measurements, and the stage 2 codes 0x00E1 to 0x00E5 start
 * the Re variants that MeasureFunctionCodeRe reuses. The other codes are spread across the whole
 * 16-bit range, so their numeric order carries no meaning.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum ControlRegister : ushort
    {
        StartInitialMeasurementZRCD = 0x0001, // stage 1
        StartInitialMeasurementRe = 0x0002, // stage 1
        StartInitialMeasurementRiso = 0x0003, // stage 1
        StartInitialMeasurementRx = 0x0004, // stage 1
        StartMeasurementRe3p = 0x00E1, // stage 2
        StartMeasurementRe4p = 0x00E2, // stage 2
        StartMeasurementResistivity = 0x00E3, // stage 2
        StartMeasurementRe3pClamp = 0x00E4, // stage 2
        StartMeasurementTwoClamps = 0x00E5, // stage 2
        StartMeasurementZlnZll = 0x0100,
        StartMeasurementZlpe = 0x0101,
        StartMeasurementZlpRCD = 0x0102,
        StartMeasurementRCDtA = 0x0110,
        StartMeasurementRCDIA = 0x0111,
        StartMeasurementRx = 0x0F00,
        StartMeasurementRcont = 0x0F01,
        StartRisoTwoCable = 0x0FB0,
        StartMeasurementAutoISO1000 = 0x0FB1,
        StartMeasurementRisoUniSchuko = 0x0FB2,
        StartMeasurementRiso2500 = 0x0FB3,

        StartMeasurementUIPQSFCosFi = 0xCF01,
        StartMeasurementLux = 0xD00D,
        StartMeasurementPhaseSpin = 0xFEED,
        StartMeasurementEngineSpin = 0xFEEE,

        // battery
        StartMeasurementBatteryVoltage = 0xBAAC,
        StartChargingProcess = 0xBAAE,

        // move to initialize
        ReadCalibrationCoefficient = 0xC0F0,
        /// <summary>
        /// The calibration and serial-number codes come in read/write pairs one apart:
        /// 0xC0F0/0xC0F1 and 0x0AA0/0x0AA1.
        /// </summary>
        WriteCalibrationCoefficient = 0xC0F1,
        MPI540CalibrationCoefficientCheckAllCalibFlag = 0xC0F2,
        WriteDefaultCoefficients = 0xC0F7,
        ReadSerialNumber = 0x0AA0,
        WriteSerialNumber = 0x0AA1,

        InterruptionMeasurement = 0x0378,

        // MPI540 PV
        MPI540PVStartMeasurementClampsDC = 0x0201,

        /// <summary>
        /// 0xFFFF is the largest ushort, so this idle code cannot collide with any other member.
        /// </summary>
        MPI540StateIdle = 0xFFFF,
    }
}
