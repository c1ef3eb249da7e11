/*
 * Exposes MZC305 measurement and relay operations by casting the pattern's Realizer to the MZC305
 * serial controller type and forwarding each call to it with the same arguments. The cast is done
 * again on every call, so a Realizer of any other type fails with an InvalidCastException at the
 * call rather than earlier. Entering calibration or user mode does nothing here, and both mode
 * checks succeed exactly when device discovery reports success.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;
using static Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305.MZC305Parameters;

namespace Telbetor.Devices.Products.Major.MZC.MZC305;

public abstract class MZC305Pattern<TSerialController> :
    EepromProductPattern<TSerialController, MZC305SerialPortCommunication<MZC305FrameBuilder>, MZC305FrameBuilder>,
    IMeasurePreVoltage, ISetRelays, IMeasureVoltage_1p, IMeasureVoltage_2p, IMeasZUP, IMeasRpe
    where TSerialController : MZC305PatternSerialController, new()
{
    public int MeasurePreVoltage(PreVoltageMeasureChannel measureChannel)
    {
        return ((MZC305SerialController<MZC305SerialPortCommunication<MZC305FrameBuilder>, MZC305FrameBuilder>)Realizer).MeasurePreVoltage(measureChannel);
    }

    public void SetRelays(RelayMask mask, bool state)
    {
        ((MZC305SerialController<MZC305SerialPortCommunication<MZC305FrameBuilder>, MZC305FrameBuilder>)Realizer).SetRelays(mask, state);
    }

    public int MeasureVoltage_1p(VoltageMeasure_1pChannel measureChannel)
    {
        return ((MZC305SerialController<MZC305SerialPortCommunication<MZC305FrameBuilder>, MZC305FrameBuilder>)Realizer).MeasureVoltage_1p(measureChannel);
    }

    public int MeasureVoltage_2p(VoltageMeasure_2pChannel measureChannel)
    {
        return ((MZC305SerialController<MZC305SerialPortCommunication<MZC305FrameBuilder>, MZC305FrameBuilder>)Realizer).MeasureVoltage_2p(measureChannel);
    }

    public int Meas_Z_UP()
    {
        return ((MZC305SerialController<MZC305SerialPortCommunication<MZC305FrameBuilder>, MZC305FrameBuilder>)Realizer).Meas_Z_UP();
    }

    public void MeasRpe(RpeRange range, out float r, out float u)
    {
        ((MZC305SerialController<MZC305SerialPortCommunication<MZC305FrameBuilder>, MZC305FrameBuilder>)Realizer).MeasRpe(range, out r, out u);
    }

    #region EepromPattern implementation

    /// <summary>
    /// Empty override, so no mode switch happens and CheckCalibrationMode does not depend on it.
    /// </summary>
    public override void EnterCalibration()
    {
    }

    public override void EnterUserMode()
    {
    }

    /// <summary>
    /// Any device that answers discovery with a true OperationResult counts as in calibration mode.
    /// </summary>
    public override bool CheckCalibrationMode()
    {
        return ObtainDeviceDiscoveryParameters().OperationResult;
    }

    /// <summary>
    /// Returns the calibration-mode result, so the two modes can't be told apart here.
    /// </summary>
    public override bool CheckCheckingMode()
    {
        return CheckCalibrationMode();
    }

    #endregion
}
