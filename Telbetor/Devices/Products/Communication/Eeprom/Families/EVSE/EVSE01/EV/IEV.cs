/*
 * Declares the EV board's operations. The first group reads, edits and saves its internal memory,
 * either by parameter name as a float or by raw address as a byte. Others stamp the calibration
 * date, software number and PCB week and year. The rest run measurements, with results returned as
 * floats, out parameters or a PathResistanceResultConverter.
 */
using Telbetor.Devices.Products.Major.EVSE.EVSE01.EV;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.EV;

public interface IEV
{
    void SaveMemory();
    byte[] ReadMemory();
    float GetFromInternalMemory(string parameterName);
    void SetIntoInternalMemory(string parameterName, float paramaterValue);
    void SetIntoInternalMemory(ushort address, byte value);
    void SetCalibrationDate(DateTime date);
    void SetSoftwareVersion(ushort number);
    void SetPCBVersion(ushort week, ushort year);
    string GetPCBVersion();
    PathResistanceResultConverter MeasurePathResistance(MeasurePathResistanceEnum relaysPosition);
    PathResistanceResultConverter MeasureAllPathsResistances();

    /// <summary>
    /// Takes the requested frequency and duty cycle and returns the measured ones, plus maximum and
    /// minimum voltages, with a separate UK pair.
    /// </summary>
    void MeasureCPLine(float frequency, float dutyCycle, out float outFrequency, out float outDutyCycle, out float vMax,
        out float vMin, out float vMaxUK, out float vMinUK);

    void MeasurePPLine(out float resistance, out PPswitchPositionEnum switchPosition);
    void MeasureEVSECurrentConsumption(MeasureEVSECurrentConsumption relaysPostion, out float current, out RelaysEnum returnedPosition);
    void ConnectInputVoltage(ConnectInputFlagsEnum set);
    float MeasureLineChangeResponseTime(LineChangeResponseEnum line, float timeDelay);
    void RunLoopCurrent(float current);
    void MeasureRampEndCurrent(out float endCurrent);
    void MeasureRelaysHysteresis(RelaysEnum relaysPosition, out float downDropOut, out float downPickUp, out float upPickUp, out float upDropOut);
    void MeasureCodingResistor(out float resistance);
}
