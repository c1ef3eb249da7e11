/*
 * Contract for calibration coefficients and device setup: it loads one, two or three floats at an
 * index or all coefficients at once, saves the same shapes singly or as groups, looks up memory
 * locations by name, reads the knob position, sets the RTC, serial number and calibrated steps,
 * and clears meter data flash.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.FS;

public interface ICoefficientsKnobOperation
{
    /// <summary>
    /// index is passed by ref, so an implementation may change the caller's variable; the save
    /// overloads take it by value.
    /// </summary>
    void LoadCoeffcients(ref ushort index, out float coeffA);
    void LoadCoeffcients(ref ushort index, out float coeffA, out float coeffB);
    void LoadCoeffcients(ref ushort index, out  float coeffA, out float coeffB, out float coeffC);
    ReadAllCoefficientsResult LoadAllCoefficients();
    void SaveCoeffcients(ushort index, float coeffA);
    void SaveCoeffcients(ushort index, float coeffA, float coeffB);
    void SaveCoeffcients(ushort index, float coeffA, float coeffB, float coeffC);
    void SaveGroupCoefficients(List<CoefficientGroup> coefficients);
    ushort GetMemoryLocation(string parameterName);
    KnobPositionResult GetKnobPosition();
    void SetRtc(byte day, byte month, ushort year, byte hours, byte minutes);
    void SetSerialNumber(string serialNumber);
    /// <summary>
    /// step is a byte, so every CalibratedStepsEnum value, 0x00 to 0x17, fits it.
    /// </summary>
    void WriteCalibratedSteps(byte step);
    void ClearMeterDataFlash();
}
