/*
 * Defines the MMR6500 meter on top of MMR650Pattern, adding amplifier setup, measurement, warning
 * and state readout, connector checks and JTAG control. Each operation is handed straight to the
 * Realizer from the base class, and the class itself only fixes the meter type, the system id and
 * the uncertainty routine.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;
using Telbetor.Devices.Products.Major.Properties;
using System;

namespace Telbetor.Devices.Products.Major.Others.MMR650.MMR6500;

[ComponentDataStoragePlace("MMR6500")]
public class MMR6500 : MMR650Pattern<MMR6500SerialController>, ISetAmplifiers, IJtag, IMeasure, IViewWarningsAndState, IBananaConnectorProtectionTest, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 59;
    public override string Name => Resources.MMR6500;

    public void SetAmplifiers(VoltageGainEnum voltageGain, CurrentGainEnum currentGain, MeasurmentTypeEnum measurmentType)
    {
        Realizer.SetAmplifiere(voltageGain, currentGain, measurmentType);
    }

    public override void Measure(MeasurmentTypeEnum measureType, MeasureDirectionEnum measureDirection, out float resultValue, IViewWarningsAndState viewWarnings)
    {
        resultValue = float.NaN;
        // The constant 10 is passed as the Realizer's first argument here and in MeasureVoltage,
        // and the reading comes back through the out parameter.
        Realizer.Measure(10, measureType, measureDirection, out resultValue, viewWarnings);
    }

    public override void StopMeasure()
    {
        Realizer.StopMeasurmentSequence();
    }

    public override void MeasureVoltage(out float resultValue, IViewWarningsAndState viewWarnings)
    {
        resultValue = float.NaN;

        Realizer.MeasureVoltage(10, out resultValue, viewWarnings);
    }

    public override void MeasureConnectorTemperature(out float resultRightConnectorTemperature, out float resultLeftConnectorTemperature, IViewWarningsAndState viewWarnings)
    {
        resultRightConnectorTemperature = float.NaN;
        resultLeftConnectorTemperature = float.NaN;

        Realizer.MeasureConnectorTemperature(out resultRightConnectorTemperature, out resultLeftConnectorTemperature, viewWarnings);
    }

    public override void ViewWarningAndStatus(out string status)
    {
        // The status text is built by the Realizer; this override only passes it out.
        status = Realizer.ViewWarningsAndState();
    }
    public void DisableJtag()
    {
        Realizer.DisableJtag();
    }

    public void EnableJtag()
    {
        // Only disabling is offered: any caller of EnableJtag on this product gets
        // NotSupportedException.
        throw new NotSupportedException();
    }

    public void CheckBananaConnectorProtection(out bool isDetected)
    {
        Realizer.CheckBananaConnectorProtection(out isDetected);
    }

    public override void SetMeterType()
    {
        // Tells the shared Realizer which variant it is driving, using the MMR6500 member of
        // MeterTypeEnum.
        Realizer.SetMeterType(MeterTypeEnum.MMR6500);
    }

    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Uses the MMR650 uncertainty routine, the same call the MMR650 product makes.
        return UncertaintyOfMeasurement.UncertaintyMMR650(measurmentValue, measurementFunction);
    }
}
