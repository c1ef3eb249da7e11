/*
 * Holds the behaviour shared by MZC310S-pattern products. Counter access, channel and combined
 * measurements, coefficient rewriting and the software sum are all forwarded to Realizer, with the
 * counter addresses fixed here. Mode switching does nothing for this family, and both mode checks
 * reduce to one discovery call. The generic constraints tie each product to a controller built on
 * the MZC310S controller for the same port communication type, and both types need parameterless
 * constructors.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;
using Telbetor.Devices.Products.Major.MZC.MZC310S.Enums;
using Telbetor.SF;


namespace Telbetor.Devices.Products.Major.MZC.MZC310S;

public abstract class MZC310SPattern<TSerialController, TSerialPortCommunication> :
    EepromProductPattern<TSerialController, TSerialPortCommunication, MZC310SFrameBuilder>,
    ICounterRegister, IMeasurement, IRewriteCoefficients, ISoftwareInformation
    where TSerialController : MZC310SSerialController<TSerialPortCommunication>, new()
    where TSerialPortCommunication : MZC310SSerialPortCommunication, new()
{
    /// <summary>
    /// With an empty override, entering calibration sends nothing to the device.
    /// </summary>
    public override void EnterCalibration()
    {
    }

    public override void EnterUserMode()
    {
    }

    /// <summary>
    /// Calibration mode counts as active whenever discovery reports success, and as inactive when
    /// discovery fails.
    /// </summary>
    public override bool CheckCalibrationMode()
    {
        return ObtainDeviceDiscoveryParameters().OperationResult;
    }

    /// <summary>
    /// This returns exactly the calibration check's answer, so the two modes cannot be told apart
    /// here.
    /// </summary>
    public override bool CheckCheckingMode()
    {
        return CheckCalibrationMode();
    }

    #region ICounterRegister

    /// <summary>
    /// The counters are 16-bit words at consecutive even addresses: C2 at 256, its mirror at 258,
    /// C4 at 260 and its mirror at 262. Together they fill 256 to 263.
    /// </summary>
    public ushort ReadCounterC2()
    {
        return Realizer.ReadUInt16(256);
    }

    public ushort ReadCounterC2Mirror()
    {
        return Realizer.ReadUInt16(258);
    }

    public ushort ReadCounterC4()
    {
        return Realizer.ReadUInt16(260);
    }

    public ushort ReadCounterC4Mirror()
    {
        return Realizer.ReadUInt16(262);
    }

    /// <summary>
    /// This writes only the main word; the mirror at 258 keeps its old value. Keeping a counter and
    /// its mirror in step takes a second call to WriteCounterC2Mirror.
    /// </summary>
    public void WriteCounterC2(ushort counter)
    {
        Realizer.WriteUInt16(256, counter);
    }

    public void WriteCounterC2Mirror(ushort counter)
    {
        Realizer.WriteUInt16(258, counter);
    }

    /// <summary>
    /// Address 260 is also registered as licznik4P in the MZC340PV controller's parameter table, so
    /// a write here changes that named entry.
    /// </summary>
    public void WriteCounterC4(ushort counter)
    {
        Realizer.WriteUInt16(260, counter);
    }

    public void WriteCounterC4Mirror(ushort counter)
    {
        Realizer.WriteUInt16(262, counter);
    }
    #endregion

    #region IMeasurement

    public void ChannelMeasurement(ADType typeOfAD, byte channelNumber, out ushort errorCode,
        out ushort measurementResult)
    {
        Realizer.ChannelMeasurement(typeOfAD, channelNumber, out errorCode, out measurementResult);
    }

    public void Measurement2C(out MeasurementXC measurementXC, out ushort errorCode)
    {
        Realizer.Measurement2C(out measurementXC, out errorCode);
    }

    public void Measurement4C(out MeasurementXC measurementXC, out ushort errorCode)
    {
        Realizer.Measurement4C(out measurementXC, out errorCode);
    }

    public void MeasurementAmmeter(out MeasurementXC measurementXC, out ushort errorCode)
    {
        Realizer.MeasurementAmmeter(out measurementXC, out errorCode);
    }

    /// <summary>
    /// Unlike the other measurement calls, this one reports its error code as a byte rather than a
    /// ushort.
    /// </summary>
    public void MeasurementV(out MeasurementV measurementV, out byte errorCode)
    {
        Realizer.MeasurementV(out measurementV, out errorCode);
    }

    public bool MeasureOffsetUbUdc()
    {
        return Realizer.MeasureOffsetUbUdc();
    }

    public void MeasureVoltometer(VoltometerChannel channel, bool bitValues, out double measurementResult)
    {
        Realizer.MeasureVoltometer(channel, bitValues, out measurementResult);
    }

    #endregion

    #region IRewriteCoefficients

    public void RewriteCoefficients()
    {
        Realizer.RewriteCoefficients();
    }

    #endregion
    
    /// <summary>
    /// Returns Realizer's SoftwareSum unchanged.
    /// </summary>
    public string Sum()=>Realizer.SoftwareSum;
}
