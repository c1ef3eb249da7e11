/*
 * Manual calibrator controller: no instrument is driven, and each setter turns the requested
 * output into an operator message shown through ShowInfo or ShowForcingInfo. Current setters
 * record ConnectorVA and voltage setters record ConnectorNA in a field read through
 * GetCalibratorConnectors, so that property reflects the most recent current or voltage call.
 * Numbers are printed with the invariant culture and at most five decimals. Overloads taking a
 * CalibratorScope drop the scope and call the plain overload. SecureDevice switches all outputs
 * off.
 */
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Utilities;
using System.Globalization;

namespace Telbetor.Devices.Specialized.Calibrator.Manual;

[ComponentDataStoragePlace("Manual")]
[ComponentDescription("CID_ManualCalibratorController")]
[DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.AfterConnecting)]
public class ManualCalibratorController :
    ManualDeviceController<ManualSimpleControllerSettings>,
    ICalibratorFunctionality,
    ISecureDevice,
    IVoltageAndCurrentCalibratorFunctionality
{
    /// <summary>
    /// Holds the connector chosen by the last setter. SetAllCalibratorOutputsOff also sets
    /// ConnectorNA; standby, harmonic and phase calls leave it unchanged.
    /// </summary>
    private CalibratorConnectors _calibratorConnectors;

    public CalibratorConnectors GetCalibratorConnectors
    {
        get { return _calibratorConnectors; }
    }

    public void SetACCurrent(double current)
    {
        // Without a frequency, AC current defaults to 50 Hz.
        SetACCurrent(current, CalibratorFrequency.HZ50);
    }

    public void SetACCurrent(double current, CalibratorFrequency frequency)
    {
        string freqDesc;
        // Only the three enumerated frequencies have message text. Any other value throws here,
        // before the connector field is touched, so a failed call keeps the previous connector.
        switch (frequency)
        {
            case CalibratorFrequency.HZ50:
                freqDesc = Properties.Resources.C_Hz50;
                break;
            case CalibratorFrequency.HZ60:
                freqDesc = Properties.Resources.C_Hz60;
                break;
            case CalibratorFrequency.HZ400:
                freqDesc = Properties.Resources.C_Hz400;
                break;
            default:
                throw new ArgumentOutOfRangeException("frequency");
        }

        _calibratorConnectors = CalibratorConnectors.ConnectorVA;
        // With "0.#####", 1.5 prints as "1.5" and 0.123456 prints as "0.12346". Values below
        // 0.000005 print as "0".
        ShowInfo(Properties.Resources.M_Calibrator_SetACCurrent + current.ToString("0.#####", CultureInfo.InvariantCulture) + " " + Units.Ampere + " , " + freqDesc);
    }

    /// <summary>
    /// The scope is ignored, so this shows the same 50 Hz message as the single-argument overload.
    /// </summary>
    public void SetACCurrent(double current, CalibratorScope scope)
    {
        SetACCurrent(current);
    }

    public void SetDCCurrent(double current)
    {
        _calibratorConnectors = CalibratorConnectors.ConnectorVA;
        ShowInfo(Properties.Resources.M_Calibrator_SetDCCurrent + current.ToString("0.#####", CultureInfo.InvariantCulture) + " " + Units.Ampere);
    }

    public void SetACVoltage(double voltage)
    {
        SetACVoltage(voltage, CalibratorFrequency.HZ50);
    }

    public void SetACVoltage(double voltage, CalibratorFrequency frequency)
    {
        // In this overload the connector is set before the frequency check, so an unsupported
        // frequency still leaves ConnectorNA recorded when the exception is thrown.
        _calibratorConnectors = CalibratorConnectors.ConnectorNA;
        string freqDesc;
        switch (frequency)
        {
            case CalibratorFrequency.HZ50:
                freqDesc = Properties.Resources.C_Hz50;
                break;
            case CalibratorFrequency.HZ60:
                freqDesc = Properties.Resources.C_Hz60;
                break;
            case CalibratorFrequency.HZ400:
                freqDesc = Properties.Resources.C_Hz400;
                break;
            default:
                throw new ArgumentOutOfRangeException("frequency");
        }
        ShowInfo(Properties.Resources.M_Calibrator_SetACVoltageWithFrequency + voltage.ToString("0.#####", CultureInfo.InvariantCulture) + " " + Units.Volt + " , " + freqDesc);

    }

    public void SetACVoltage(double voltage, double frequency)
    {
        // The space inside the format string is a literal, so 400 becomes "400 " and the Hz unit
        // follows after that space. Any frequency is accepted here, not only the three enumerated
        // ones.
        string freqDesc = frequency.ToString("0.##### ", CultureInfo.InvariantCulture) + Units.Hz;

        _calibratorConnectors = CalibratorConnectors.ConnectorNA;
        ShowInfo(Properties.Resources.M_Calibrator_SetACVoltageWithFrequency + voltage.ToString("0.#####", CultureInfo.InvariantCulture) + " " + Units.Volt + " , " + freqDesc);

    }

    /// <summary>
    /// The scope is ignored and the 50 Hz overload runs.
    /// </summary>
    public void SetACVoltage(double voltage, CalibratorScope scope)
    {
        SetACVoltage(voltage);
    }

    /// <summary>
    /// The scope is ignored.
    /// </summary>
    public void SetACVoltage(double voltage, CalibratorFrequency frequency, CalibratorScope scope)
    {
        SetACVoltage(voltage, frequency);
    }

    /// <summary>
    /// The scope is ignored.
    /// </summary>
    public void SetACVoltage(double voltage, double frequency, CalibratorScope scope)
    {
        SetACVoltage(voltage, frequency);
    }

    public void SetDCVoltage(double voltage)
    {
        _calibratorConnectors = CalibratorConnectors.ConnectorNA;
        ShowInfo(Properties.Resources.M_Calibrator_SetDCVoltage + voltage.ToString("0.#####", CultureInfo.InvariantCulture) + " " + Units.Volt);
    }

    public void SetDCVoltage(double voltage, CalibratorScope scope)
    {
        SetDCVoltage(voltage);
    }

    public void SetAllCalibratorOutputsOff()
    {
        _calibratorConnectors = CalibratorConnectors.ConnectorNA;
        // ShowForcingInfo is used here and for standby, while the value setters use ShowInfo.
        ShowForcingInfo(Properties.Resources.M_Calibrator_SetAllOff);
    }

    public void SetCalibratorStandby(bool state)
    {
        ShowForcingInfo(state ? Properties.Resources.M_Calibrator_SetStandby : Properties.Resources.M_Calibrator_ResetStandby);
    }

    public void SetHarmonic(int number, double voltage1, double voltage2, double frequency, double phase, Fluke5502A.Fluke5502AHarmonicWaveTypeEnum waveType1, Fluke5502A.Fluke5502AHarmonicWaveTypeEnum waveType2, Fluke5502A.Fluke5502AHarmonicOutputTerminal output)
    {
        // The format ": 0.#####" places the colon and space inside the numeric format, so harmonic
        // number 3 prints as ": 3". The enum lines add ": " by concatenation instead. Phase is
        // printed without a unit.
        ShowInfo(Properties.Resources.M_CalibratorSetHarmonic + Environment.NewLine
           + Properties.Resources.M_CalibratorHarmonicNumber + number.ToString(": 0.#####", CultureInfo.InvariantCulture) + Environment.NewLine
           + Properties.Resources.M_CalibratorHarmonicVoltage1 + voltage1.ToString(": 0.#####", CultureInfo.InvariantCulture) + " " + Units.Volt + Environment.NewLine
           + Properties.Resources.M_CalibratorHarmonicVoltage2 + voltage2.ToString(": 0.#####", CultureInfo.InvariantCulture) + " " + Units.Volt + Environment.NewLine
           + Properties.Resources.M_CalibratorHarmonicFrequency + frequency.ToString(": 0.#####", CultureInfo.InvariantCulture) + " " + Units.Hz + Environment.NewLine
           + Properties.Resources.M_CalibratorHarmonicPhase + phase.ToString(": 0.#####", CultureInfo.InvariantCulture) + Environment.NewLine
           + Properties.Resources.M_CalibratorHarmonicShape1 + ": " + waveType1.ToString() + Environment.NewLine
           + Properties.Resources.M_CalibratorHarmonicShape2 + ": " + waveType2.ToString() + Environment.NewLine
           + Properties.Resources.M_CalibratorHarmonicOutput + ": " + output.ToString() + Environment.NewLine
                );
    }
    /// <summary>
    /// Always reports success, because there are no instrument settings to send.
    /// </summary>
    public override bool ApplySettings()
    {
        return true;
    }

    /// <summary>
    /// Securing means the same as switching all outputs off, which also leaves ConnectorNA
    /// recorded.
    /// </summary>
    public void SecureDevice()
    {
        SetAllCalibratorOutputsOff();
    }

    public void SetACVoltageAndCurrent(double voltage, double current, CalibratorFrequency frequency)
    {
        // Voltage is shown before current, so the connector ends at ConnectorVA. An unsupported
        // frequency makes the voltage call throw, and the current message is never shown.
        SetACVoltage(voltage, frequency);
        SetACCurrent(current, frequency);
    }

    public void SetPhase(double phaseU1I1, double phaseU2I2, double phaseU3I3, double phaseU1U2, double phaseU1U3)
    {
        // Each line fills the resource format with a pair label and its angle. string.Format is
        // given no provider, so the angles use the current culture, unlike the other messages
        // here.
        ShowInfo(string.Format(Properties.Resources.M_Calibrator_SetPhase, "U1-I1", phaseU1I1) +
                Environment.NewLine + string.Format(Properties.Resources.M_Calibrator_SetPhase, "U2-I2", phaseU2I2) +
                Environment.NewLine + string.Format(Properties.Resources.M_Calibrator_SetPhase, "U3-I3", phaseU3I3) +
                Environment.NewLine + string.Format(Properties.Resources.M_Calibrator_SetPhase, "U1-U2", phaseU1U2) +
                Environment.NewLine + string.Format(Properties.Resources.M_Calibrator_SetPhase, "U1-U3", phaseU1U3) +
                Environment.NewLine);
    }
}
