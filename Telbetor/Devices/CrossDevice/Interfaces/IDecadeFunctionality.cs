/*
 * Selects resistors by index or by a target resistance; the ref parameters let an implementation
 * return the resistance and current limit it applied.
 */
namespace Telbetor.Devices.CrossDevice.Interfaces;

public interface IDecadeFunctionality
{
    void DisconnectAllResistors();

    void SetResistor(int resistor, out double resistance, out double maxCurrent);

    void SetResistance(ref double resistance, ref double maxCurrent);

    void SetResistance(ref double resistance, ref double maxCurrent, string resistanceType);

    double GetMinimalResistance();

    double GetMaximalResistance();
}
