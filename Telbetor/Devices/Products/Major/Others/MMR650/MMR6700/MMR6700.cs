/*
 * Defines the MMR6700 meter on MMR650Pattern with system id 60 and the same operation set as the
 * MMR6500: amplifier setup, measurement, warnings and state, connector checks and JTAG control.
 * Every call is forwarded to the base class's Realizer, and what sets this model apart is the
 * MMR6700 meter type and its own uncertainty routine.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;
using Telbetor.Devices.Products.Major.Properties;
using System;

namespace Telbetor.Devices.Products.Major.Others.MMR650.MMR6700;

[ComponentDataStoragePlace("MMR6700")]
public class MMR6700 : MMR650Pattern<MMR6700SerialController>, ISetAmplifiers, IJtag, IMeasure, IViewWarningsAndState, IBananaConnectorProtectionTest, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 60;
    public override string Name => Resources.MMR6700;

    public void SetAmplifiers(VoltageGainEnum voltageGain, CurrentGainEnum currentGain, MeasurmentTypeEnum measurmentType)
    {
        Realizer.SetAmplifiere(voltageGain, currentGain, measurmentType);
    }

    public override void Measure(MeasurmentTypeEnum measureType, MeasureDirectionEnum measureDirection,
        out float resultValue, IViewWarningsAndState viewWarnings)
    {
        resultValue = float.NaN;

        // The Realizer takes the fixed first argument 10, as MeasureVoltage does, and writes the
        // reading into resultValue.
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

    public override void MeasureConnectorTemperature(out float resultRightConnectorTemperature,
        out float resultLeftConnectorTemperature, IViewWarningsAndState viewWarnings)
    {
        resultRightConnectorTemperature = float.NaN;
        resultLeftConnectorTemperature = float.NaN;

        // Both connector readings come from one Realizer call, with right before left in both
        // parameter lists.
        Realizer.MeasureConnectorTemperature(out resultRightConnectorTemperature, out resultLeftConnectorTemperature,
            viewWarnings);
    }

    public override void ViewWarningAndStatus(out string status)
    {
        // Returns whatever text the Realizer builds; no formatting is added here.
        status = Realizer.ViewWarningsAndState();
    }

    public void DisableJtag()
    {
        Realizer.DisableJtag();
    }

    public void EnableJtag()
    {
        // JTAG can only be disabled on this model; enabling it always throws
        // NotSupportedException.
        throw new NotSupportedException();
    }

    public void CheckBananaConnectorProtection(out bool isDetected)
    {
        Realizer.CheckBananaConnectorProtection(out isDetected);
    }

    public override void SetMeterType()
    {
        // Selects the MMR6700 variant in the shared Realizer.
        Realizer.SetMeterType(MeterTypeEnum.MMR6700);
    }

    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
        MeasurementFunction measurementFunction)
    {
        // Unlike the MMR6500, which calls the MMR650 routine, this model has a dedicated
        // uncertainty calculation.
        return UncertaintyOfMeasurement.UncertaintyMMR6700(measurmentValue, measurementFunction);
    }
}
