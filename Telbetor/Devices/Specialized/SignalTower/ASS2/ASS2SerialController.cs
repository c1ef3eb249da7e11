/*
 * Binds the shared signal-tower controller to the ASS-2 communication and frame-builder types. It
 * adds the identity check that port tests and port searches call, and it replaces the base button
 * status, which is always false, with a query to the device.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
namespace Telbetor.Devices.Specialized.SignalTower.ASS2;

[ComponentDataStoragePlace("ASS2")]
[ComponentDescription(nameof(Resources.CID_ASS2SerialController))]
[DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.ClosedControllerOnPortSearch)]
public class ASS2SerialController : SignalTowerSerialController<ASS2SerialCommunication, ASS2FrameBuilder>, ISignalTowerFunctionality
{
    public ASS2SerialController()
    {
        // No schema image is shown for this controller.
        this.SchemaImage = null;
        this.ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
    }

    /// <summary>
    /// The reply must contain "ASS-2". The port is marked busy for this device only when it does.
    /// </summary>
    public override ControllerTestResult TestOpenedController()
    {
        // TestResult stays at its default when the name lacks the marker, so another device fails
        // without an exception and leaves TestMessage unset.
        var testResult = new ControllerTestResult();
        try
        {
            var testString = this.SerialCommunication!.ObtainDeviceName();
            if (testString.Contains("ASS-2"))
            {
                testResult.TestMessage = testString;
                testResult.TestResult = true;
            }
        }
        catch (Exception e)
        {
            testResult.TestMessage = e.Message;
            testResult.TestResult = false;
        }

        // This call runs on success, on a mismatch and after an exception alike, with the test
        // result passed as its flag.
        this.SerialPort!.SetBusyPortName(Device!.Name, this.SerialPort!.PortName, testResult.TestResult);
        return testResult;
    }

    public override bool GetButtonStatus()
    {
        return this.SerialCommunication!.GetButtonState();
    }
}
