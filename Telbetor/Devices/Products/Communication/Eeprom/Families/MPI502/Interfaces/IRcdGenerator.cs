/*
 * RCD current generation: a raw byte setting, a calibration check, and a test current built from
 * typed signal, range and multiplier.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Interfaces
{
    public interface IRcdGenerator
    {
        void GenerateRcdCurrent(byte current);
        void CheckGenerateCalibrationRcdCurrent();
        void GenerateTestRcdCurrent(SignalType signalType, RcdCurrentRange currentRange, RCDMultiplier multiplierType);
    }
}
