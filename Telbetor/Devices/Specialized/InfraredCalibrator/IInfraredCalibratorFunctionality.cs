/*
 * Declares setting and reading temperature and emissivity, with bool results for both setters,
 * plus a stability check and an enable switch.
 */
namespace Telbetor.Devices.Specialized.InfraredCalibrator
{
    public interface IInfraredCalibratorFunctionality
    {
        bool SetTemperature(double temperature);
        double ReadTemperature();
        bool SetEmissivity(double emissivity);
        double ReadEmissivity();
        bool CheckTemperatatureIsStable();
        void SetEnable(bool enable);
    }
}
