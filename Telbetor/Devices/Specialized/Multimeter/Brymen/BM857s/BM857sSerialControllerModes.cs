namespace Telbetor.Devices.Specialized.Multimeter.Brymen.BM857s;

using System.Threading;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Multimeter.Brymen.BM857s.Enum;
using Telbetor.Devices.Specialized.Properties;

/// <summary>
/// The meter takes no commands: its function is chosen with the dial and every reply says which
/// function it measures. Setting a mode chooses the function ObtainValue expects, and a reading
/// taken with the dial elsewhere fails. Reset, trigger and remote or local mode send nothing.
/// </summary>
public partial class BM857sSerialController
{
    private FunctionBytesEnum m_Function = FunctionBytesEnum.AcDcV;

    public void SetReset()
    {
    }

    public void PrepareRemoteMode()
    {
    }

    public void PrepareLocalMode()
    {
    }

    public void SetTrigger(TriggerEnum triggerSettings)
    {
    }

    public void SetModeACVoltage() => this.m_Function = FunctionBytesEnum.AcDcV;

    public void SetModeDCVoltage() => this.m_Function = FunctionBytesEnum.AcDcV;

    public void SetModeACCurrent() => this.m_Function = FunctionBytesEnum.AcDcA;

    public void SetModeDCCurrent() => this.m_Function = FunctionBytesEnum.AcDcA;

    public void SetModeResistance() => this.m_Function = FunctionBytesEnum.Ohm;

    public void SetModeACVoltage(MeasurementRate rate) => this.SetModeACVoltage();

    public void SetModeDCVoltage(MeasurementRate rate) => this.SetModeDCVoltage();

    public void SetModeACCurrent(MeasurementRate rate) => this.SetModeACCurrent();

    public void SetModeDCCurrent(MeasurementRate rate) => this.SetModeDCCurrent();

    public void SetModeResistance(MeasurementRate rate) => this.SetModeResistance();

    public double ObtainValue() => this.Read(this.m_Function);

    public double GetFrequency() => this.Read(FunctionBytesEnum.Hz);

    /// <summary>
    /// The meter sends readings continuously, so the reading is taken once the delay has passed.
    /// </summary>
    public double GetTriggerMeasurment(int delay)
    {
        Thread.Sleep(delay);
        return this.ObtainValue();
    }

    private double Read(FunctionBytesEnum function)
    {
        var result = double.NaN;

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    result = this.SerialCommunication.CheckMeasurement(function);
                    return null;
                }),
            $"{Resources.M_Operating} : {this.Device.GetControllerName(this.GetType())}");

        return result;
    }
}
