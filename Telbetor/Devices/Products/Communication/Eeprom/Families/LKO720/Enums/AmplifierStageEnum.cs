/*
 * Byte amplifier stage codes for SetAmplifierTest; 0 bypasses all stages.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720.Enums;

public enum AmplifierStageEnum : byte
{
    ALL_STAGES_ON_BYPASS = 0,
    GAIN1 = 1,
    GAIN2 = 2,
    GAIN3 = 3,
    GAIN4 = 4
}
