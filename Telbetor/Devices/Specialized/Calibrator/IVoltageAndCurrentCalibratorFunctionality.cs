/*
 * Declares setting AC voltage and current together, and phase angles within and between three
 * voltage-current pairs.
 */
namespace Telbetor.Devices.Specialized.Calibrator
{
    public interface IVoltageAndCurrentCalibratorFunctionality
    {
        void SetACVoltageAndCurrent(double voltage, double current, CalibratorFrequency frequency);

        void SetPhase(double phaseU1I1, double phaseU2I2, double phaseU3I3, double phaseU1U2, double phaseU1U3);
    }
}
