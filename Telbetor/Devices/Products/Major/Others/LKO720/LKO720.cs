/*
 * Exposes the LKO720 as an EEPROM-based product whose clock tuning and hardware test operations
 * are passed one-to-one to the Realizer supplied by the pattern base class, with no checks or
 * conversions of their own. Mode checks are answered by running device discovery and reading its
 * success flag.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720.Enums;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.Others.LKO720;

[ComponentDataStoragePlace("LKO720")]
public class LKO720 : EepromProductPattern<LKO720SerialController, LKO720SerialPortCommunication<LKO720FrameBuilder>,
    LKO720FrameBuilder>, IClockTuning, ITest
{
    /// <summary>
    /// System id 54; the other products in this document use 51, 59, 60 and 76.
    /// </summary>
    public override int DeviceSystemId => 54;
    public override string Name => Resources.LKO720;

    public override void EnterCalibration()
    {
    }

    public override void EnterUserMode()
    {
    }

    public override bool CheckCalibrationMode()
    {
        // Calibration mode counts as reached whenever the discovery exchange succeeds, so any
        // device that answers passes this check.
        return ObtainDeviceDiscoveryParameters().OperationResult;
    }

    public override bool CheckCheckingMode()
    {
        // Checking mode reuses the same discovery test, so the two checks agree at any given
        // moment.
        return CheckCalibrationMode();
    }

    public void SetClockTuningValue(ushort dacValue)
    {
        Realizer.SetClockTuningValue(dacValue);
    }

    public uint GetClockFrequency()
    {
        return Realizer.GetClockFrequency();
    }

    public float GetBatteryVoltage()
    {
        return Realizer.GetBatteryVoltage();
    }

    public void SetAmplifierTest(AmplifierStageEnum amplifierStage, ChannelEnum channel, MuxEnum mux)
    {
        Realizer.AmplifierTest(amplifierStage, channel, mux);
    }

    public void GetStatisticAmplifierTest(out int maxValue, out int minValue, out int average, out int rms,
        out int frquency)
    {
        maxValue = int.MaxValue;
        minValue = int.MaxValue;
        average = int.MaxValue;
        rms = int.MaxValue;
        frquency = int.MaxValue;

        Realizer.GetStatisticAmplifierTest(out maxValue, out minValue, out average, out rms, out frquency);
    }

    public void AudiovisualSystemTest(PeripheryEnum periphery)
    {
        Realizer.AudiovisualSystemTest(periphery);
    }

    public void GetRssiTest(out byte rssiTx, out byte rssiRx)
    {
        rssiTx = byte.MaxValue;
        rssiRx = byte.MaxValue;

        Realizer.GetRssiTest(out rssiTx, out rssiRx);
    }
}
