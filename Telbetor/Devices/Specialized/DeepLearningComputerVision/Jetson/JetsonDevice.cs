/*
 * Exposes a Jetson board as a device that can be discovered, tested and read as a user interface.
 * The constructor creates a JetsonSerialController and links it back to this device. Discovery and
 * test calls are passed straight to that controller, and GetUIModel returns the model produced by
 * the inherited Realizer.
 */
using Telbetor.ComponentModel;
using Telbetor.Data;
using Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson.Px;

namespace Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson;

using Telbetor.SF;

[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.StatelessCommunication)]
[ComponentDataStoragePlace("Jetson")]
[ComponentDescription("CID_Jetson")]
public class JetsonDevice : UserInterfaceReader, IDiscoverableDeviceController, IControllerTestability, IUserInterfaceReader<Symbols>
{ 
    public JetsonDevice()
    {
        // The controller gets a back-reference to this device right after creation, and the
        // SerialController property relies on this exact controller type.
        base.Controller = new JetsonSerialController();
        base.Controller.Device = this;
    }
    
    /// <summary>
    /// If base.Controller is later replaced with a different type, the cast yields null and every
    /// forwarding method throws NullReferenceException.
    /// </summary>
    private JetsonSerialController SerialController => (base.Controller as JetsonSerialController)!;

    public string ObtainDeviceName()
    {
        return Telbetor.Devices.Specialized.Properties.Resources.C_Jetson;
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        return this.SerialController.ObtainDeviceDiscoveryParameters();
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        return this.SerialController.ObtainDeviceDiscoveryParametersInBackground();
    }

    public ControllerTestResult TestClosedController()
    {
        return this.SerialController.TestClosedController();
    }

    public ControllerTestResult TestClosedControllerInBackground()
    {
        return this.SerialController.TestClosedControllerInBackground();
    }

    public ControllerTestResult TestOpenedController()
    {
        return this.SerialController.TestOpenedController();
    }

    public ControllerTestResult TestOpenedControllerInBackground()
    {
        return this.SerialController.TestOpenedControllerInBackground();
    }

    public UIModel<Symbols> GetUIModel()
    {
        return Realizer.GetUIModel();
    }
}
