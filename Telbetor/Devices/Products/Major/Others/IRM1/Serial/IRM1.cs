/*
 * Serial IRM1 product built on the EEPROM product pattern. Entering calibration asks the
 * controller for adjustment mode, and unscaled voltage readings come from the controller. The
 * last-calibration-time address is a constant, and measurement uncertainty is computed by the IRM1
 * routine of the static uncertainty class.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Major.Properties;
using System;

namespace Telbetor.Devices.Products.Major.Others.IRM1.Serial;

/// <summary>
/// <para>CID_IRM1</para>
/// </summary>
[ComponentDataStoragePlace("IRM1")]
public class IRM1 : EepromProductPattern<IRM1SerialController, IRM1SerialPortCommunication<IRM1FrameBuilder>,
    IRM1FrameBuilder>, IMemoryDeviceParameter, ISerialNumber, IDiscoverableDeviceController, ICalibrationTime, IResetDiagnosticTimers, IVoltageNoScaleMeasure,
    IUncertaintyOfMeasurement
{
    /// <summary>
    /// Fixed start address 0x36 of the last calibration time, returned unchanged by
    /// GetCalibrationTimeStartAddress.
    /// </summary>
    public ushort LastCalibrationTimeStartAddress => 0x36;

    public override int DeviceSystemId => 97;

    public override string Name => Resources.IRM1;

    public override void SetSerialNumber(string serialNumber)
    {
        // Only calls the base version and adds no behaviour of its own.
        base.SetSerialNumber(serialNumber);
    }

    public override void EnterCalibration()
    {
        Realizer.SetAdjustmentMode();
    }

    public override void EnterUserMode()
    {
    }

    public override bool CheckCalibrationMode()
    {
        // Reports calibration mode on every call without asking the device.
        return true;
    }

    public override bool CheckCheckingMode()
    {
        throw new NotImplementedException();
    }

    public ushort GetCalibrationTimeStartAddress()
    {
        return LastCalibrationTimeStartAddress;
    }
    public void ResetDiagnosticTimers()
    {
        throw new NotImplementedException();
    }

    public void VoltageNoScaleMeasure(byte channel, out float Value)
    {
        // The byte is cast straight to Channel with no range check, so a number with no matching
        // member still reaches the controller.
        Value = Realizer.MeasureNoScale((Channel)channel);
    }

    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        return UncertaintyOfMeasurement.UncertaintyIRM1(measurmentValue, measurementFunction);
    }
}
