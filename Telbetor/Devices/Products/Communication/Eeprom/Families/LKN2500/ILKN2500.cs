/*
 * Controls the device: it reads a result by type, sets current gain and generator mode, signal and
 * power, and switches transmission. It also loads coefficients from memory, writes memory back and
 * resets the system.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500;

public interface ILKN2500
{
    double GetMeasurementResult(GetResultEnum resultType);

    void SetCurrentMeasurementGain(CurrentGainEnum currentMeasurementGain);

    void SetGenerator(GeneratorModeEnum mode, GeneratorSignalEnum signal, GeneratorPowerEnum power);

    void SwitchGenerator(TransmittingEnum OnOff);

    void LoadCoefficientsFromMemory();

    void UpdateMemory();

    void SystemReset();
}
