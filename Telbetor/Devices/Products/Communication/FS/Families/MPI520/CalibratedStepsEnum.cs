/*
 * Calibration step codes numbered without gaps from 0x00 to 0x17, 24 steps in all, each small
 * enough for the byte taken by ICoefficientsKnobOperation.WriteCalibratedSteps.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520;

public enum CalibratedStepsEnum
{
    SERIAL_NUMBER = 0x00,
    LOWBAT = 0x01,
    PREVOLTAGE = 0x02,
    RCONT_CURRENT = 0x03,
    RCONT_VOLTAGE = 0x04,
    RCONT_RESISTANCE = 0x05,
    RE_CURRENT_50HZ = 0x06,
    RE_CURRENT_60HZ = 0x07,
    RE_VOLTAGE_50HZ = 0x08,
    RE_VOLTAGE_60HZ = 0x09,
    RE_ZERO = 0x0A,
    RCD_GENERATOR = 0x0B,
    RE_RCD = 0x0C,
    RISO_DAC = 0x0D,
    RISO_UHV = 0x0E,
    RISO_I = 0x0F,
    RISO_AUTOISO = 0x10,
    LOOP_CONSTANS = 0x11,
    LOOP_VOLTAGES = 0x12,
    LOOP_RPE = 0x13,
    IRMS = 0x14,
    RTC = 0x15,
    RISO_PRE_AC = 0x16,
    RISO_PRE_DC = 0x17,
}
