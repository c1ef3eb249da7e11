/*
 * Defines the calibrator contract. Current and voltage outputs are set by value, optionally with a
 * range, a preset frequency or a numeric frequency. Outputs can be switched off or to standby, and
 * a two-wave harmonic output can be set. Three enums supply the connector set, the range and the
 * preset frequency.
 */
using Telbetor.Utilities;
using System.Diagnostics.CodeAnalysis;
using Telbetor.Devices.Specialized.Calibrator.Fluke5502A;

namespace Telbetor.Devices.Specialized.Calibrator
{
    public enum CalibratorConnectors
    {
        ConnectorNA = 0,
        Connector1kV,
        ConnectorVA,
        Connector100A
    }

    public enum CalibratorScope
    {
        /// <summary>
        /// None and Scope100mV are both 0, so a value of 0 means either one, and its ToString may
        /// give either name.
        /// </summary>
        None = 0,
        Scope100mV = 0,
        /// <summary>
        /// Members without a value count on from 0, so Scope1V is 1 and Scope10A is 9. The aliases
        /// below are therefore 3, 5, 6, 7 and 9.
        /// </summary>
        Scope1V,
        Scope10V,
        Scope100V,
        Scope1000V,
        Scope0001A,
        Scope001A,
        Scope01A,
        Scope1A,
        Scope10A,

        // The Calmet names its ranges by their full scale; each is the range at the same position.
        Scope300V = Scope100V,
        Scope1mA = Scope0001A,
        Scope10mA = Scope001A,
        Scope200mA = Scope01A,
        Scope20A = Scope10A
    }

    public enum CalibratorFrequency
    {
        /// <summary>
        /// Members count on from None at 0, so HZ50 is 1 and SetByUser is 4.
        /// </summary>
        None = 0,
        HZ50,
        HZ60,
        HZ400,
        SetByUser
    }

    public interface ICalibratorFunctionality
    {
        /// <summary>
        /// Reports which connector set applies; ConnectorNA is the zero value.
        /// </summary>
        CalibratorConnectors GetCalibratorConnectors { get; }
        void SetACCurrent(double current);
        void SetACCurrent(double current, CalibratorScope scope);
        void SetACCurrent(double current, CalibratorFrequency frequency);
        void SetDCCurrent(double current);
        void SetACVoltage(double voltage);
        void SetACVoltage(double voltage, CalibratorScope scope);
        void SetACVoltage(double voltage, CalibratorFrequency frequency);
        void SetACVoltage(double voltage, double frequency);
        void SetACVoltage(double voltage, CalibratorFrequency frequency, CalibratorScope scope);
        void SetACVoltage(double voltage, double frequency, CalibratorScope scope);
        void SetDCVoltage(double voltage);
        void SetDCVoltage(double voltage, CalibratorScope scope);
        void SetAllCalibratorOutputsOff();
        void SetCalibratorStandby(bool state);
        void SetHarmonic(
            int number,
            double voltage1,
            double voltage2,
            double frequency,
            double phase,
            Fluke5502AHarmonicWaveTypeEnum waveType1,
            Fluke5502AHarmonicWaveTypeEnum waveType2,
            Fluke5502AHarmonicOutputTerminal output);
    }
}
