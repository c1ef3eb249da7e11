/*
 * Test calls. They cover battery voltage, an amplifier test set by stage, channel and input, that
 * test's statistics returned through out parameters, a peripheral test and a pair of RSSI bytes.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720;

/// <summary>
/// ID функций интерфейса тестирования
/// </summary>
public interface ITest
{
    float GetBatteryVoltage();
    void SetAmplifierTest(AmplifierStageEnum amplifierStage, ChannelEnum channel, MuxEnum mux);
    void GetStatisticAmplifierTest(out int maxValue, out int minValue, out int average, out int rms, out int frquency);
    void AudiovisualSystemTest(PeripheryEnum periphery);
    void GetRssiTest(out byte rssiTx, out byte rssiRx);
}
