/*
 * Presents the TesterPx tester as a cross device. It supplies a display name, the value lists of
 * its port and parameter enumerations, a converter from a relay number to a port descriptor, and
 * the single serial controller type it is built with. Tester-specific calls (clearing, voltage bit
 * and scale, calibration coefficients, channel values and names) are passed unchanged to Realizer,
 * which is the current Controller viewed as ITesterPxDeviceFunctionality. Opening and closing
 * access go straight to Controller.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.CrossDevice;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.Specialized.Testers.TesterPx.Containers;
using Telbetor.Devices.Specialized.Testers.TesterPx.Enums;
using Telbetor.Devices.Specialized.Testers.TesterPx.Interfaces;
using System.Collections.ObjectModel;

namespace Telbetor.Devices.Specialized.Testers.TesterPx;

/// <summary>
/// Represents the TesterPx tester device.
/// </summary>
[ComponentDataStoragePlace("TesterPx")]
[ComponentDescription("CID_TesterPxDevice")]
public class TesterPxDevice : CrossDevice.CrossDevice, ITesterPxTesterDevice
{
    /// <summary>
    /// Gets the device name.
    /// </summary>
    public override string Name
    {
        get
        {
            return Properties.Resources.C_TesterPxDevice;
        }
    }

    /// <summary>
    /// Gets array contains values of ports enumeration.
    /// </summary>
    public override Array PortValuesArray
    {
        get
        {
            // Each read builds a new array holding every Ports member, which callers can walk to
            // list the device's ports.
            return Enum.GetValues(typeof(Enums.Ports));
        }
    }

    /// <summary>
    /// Gets array contains values of parameters enumeration.
    /// </summary>
    public Array ParametersArray
    {
        get
        {
            return Enum.GetValues(typeof(Enums.ParametersNames));
        }
    }

    /// <summary>
    /// Converts port's relay number to corresponding ResultParametersPort object.
    /// </summary>
    public override CrossDevice.Containers.ResultParametersPort ResultPortConverter(int relayNumber)
    {
        // The relay number is cast straight to Ports inside the port class. It must be the numeric
        // value of a member that class maps, or construction throws NotImplementedException.
        return new TesterPxResultParametersPort(relayNumber);
    }

    /// <inheritdoc/>
    public Interfaces.ITesterPxDeviceFunctionality? Realizer
    {
        // The as cast yields null when Controller is absent or doesn't implement the interface, so
        // the forwarding methods below need such a controller in place before they are called.
        get { return Controller as Interfaces.ITesterPxDeviceFunctionality; }
    }

    /// <inheritdoc/>
    public bool OpenAccess(IDeviceControllerUserInterface userInterface)
    {
        // Access control uses Controller directly rather than going through the Realizer cast.
        return this.Controller.OpenAccess(userInterface);
    }

    /// <inheritdoc/>
    public bool CloseAccess(IDeviceControllerUserInterface userInterface)
    {
        return this.Controller.CloseAccess(userInterface);
    }

    /// <summary>
    /// Produces a serial controller.
    /// </summary>
    protected override Collection<Type> ProduceControllers()
    {
        // The collection expression builds a Collection<Type> with this one entry, so only the
        // serial controller is offered.
        return [typeof(TesterPxSerialController)];
    }

    /// <inheritdoc/>
    public void ClearAll()
    {
        Realizer.ClearAll();
    }

    /// <inheritdoc/>
    public float GetVoltageBit(byte canal)
    {
        return Realizer.GetVoltageBit(canal);
    }

    /// <inheritdoc/>
    public float GetVoltageScale(byte canal)
    {
        return Realizer.GetVoltageScale(canal);
    }

    /// <inheritdoc/>
    public void GetCoefficients(byte canal, out double coeffA, out double coeffB)
    {
        // The realizer fills both out parameters, and they are handed back to the caller as they
        // are.
        Realizer.GetCoefficients(canal, out coeffA, out coeffB);
    }

    /// <inheritdoc/>
    public void SetCoefficients(byte canal, double coeffA, double coeffB)
    {
        Realizer.SetCoefficients(canal, coeffA, coeffB);
    }

    /// <inheritdoc/>
    public Array GetCanalsValues()
    {
        return Realizer.GetCanalsValues();
    }

    /// <inheritdoc/>
    public string[] GetCanalsNames()
    {
        return Realizer.GetCanalsNames();
    }

    /// <inheritdoc/>
    public bool IsCoeffConst(byte id)
    {
        return Realizer.IsCoeffConst(id);
    }

    public void SetState(CrossDevice.Containers.ResultParametersPort resultParamatersPort, bool state)
    {
        throw new NotImplementedException();
    }

    public bool GetState(CrossDevice.Containers.ResultParametersPort resultParamatersPort)
    {
        throw new NotImplementedException();
    }

    public Collection<PortStates> GetStates(Collection<CrossDevice.Containers.ResultParametersPort> resultsParametersPort)
    {
        throw new NotImplementedException();
    }
}
