/*
 * Exposes the tester's port states, voltage readings and per-channel coefficients through
 * ITesterPxDeviceFunctionality, mostly by forwarding each call to members inherited from
 * CrossSerialController or to its SerialCommunication object. The channel list is the Coefficients
 * enum itself, and the same channel byte selects both the voltage reading and the coefficient pair
 * kept in memory.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.CrossDevice;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.Specialized.Testers.TesterPx.Enums;
using Telbetor.Devices.Specialized.Testers.TesterPx.Interfaces;
using Telbetor.SF;
using System.Collections.ObjectModel;

namespace Telbetor.Devices.Specialized.Testers.TesterPx;

/// <summary>
/// Serial controller of the TesterPx device: port switching comes from the cross-device
/// controller, voltages are read through TesterPxSerialCommunication and the coefficients are
/// kept in the device memory under their Coefficients index.
/// </summary>
[ComponentDataStoragePlace("TesterPx")]
[ComponentDescription("CID_TesterPxSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.JustForSessionWorkCycle)]
public class TesterPxSerialController : CrossSerialController<TesterPxSerialCommunication, TesterPxFrameBuilder>, ITesterPxDeviceFunctionality
{
    public TesterPxSerialController()
    {
        SchemaImage = null;
    }

    /// <inheritdoc/>
    public bool GetState(ResultParametersPort resultParamatersPort)
    {
        // The out overload inherited from the base controller reports the state; this wrapper only
        // turns that out value into a return value.
        GetState(resultParamatersPort, out bool state);
        return state;
    }

    /// <inheritdoc/>
    public Collection<PortStates> GetStates(Collection<ResultParametersPort> resultsParametersPort)
    {
        // The caller's collection is copied to a list for GetGroupStates, and its result is
        // wrapped in a new Collection, so the caller's collection is left unchanged.
        return new Collection<PortStates>(GetGroupStates(resultsParametersPort.ToList()));
    }

    /// <inheritdoc/>
    public float GetVoltageBit(byte canal)
    {
        // GetVoltageBit and GetVoltageScale each make their own GetVoltage call and keep one of
        // its two outputs, so reading both values for a channel takes two calls.
        SerialCommunication.GetVoltage(canal, out float bit, out _);
        return bit;
    }

    /// <inheritdoc/>
    public float GetVoltageScale(byte canal)
    {
        SerialCommunication.GetVoltage(canal, out _, out float scale);
        return scale;
    }

    /// <inheritdoc/>
    public void GetCoefficients(byte canal, out double coeffA, out double coeffB)
    {
        GetValuesFromMemory(canal, out coeffA, out coeffB);
    }

    /// <inheritdoc/>
    public void SetCoefficients(byte canal, double coeffA, double coeffB)
    {
        SetValuesToMemory(canal, coeffA, coeffB);
    }

    /// <inheritdoc/>
    public Array GetCanalsValues()
    {
        // Values and names both come from Coefficients in declaration order, so the i-th name from
        // GetCanalsNames labels the i-th value here.
        return Enum.GetValues(typeof(Coefficients));
    }

    /// <inheritdoc/>
    public string[] GetCanalsNames()
    {
        return Enum.GetNames(typeof(Coefficients));
    }

    /// <inheritdoc/>
    public bool IsCoeffConst(byte id)
    {
        // The id is not checked: no channel's coefficients are reported as constant.
        return false;
    }
}
