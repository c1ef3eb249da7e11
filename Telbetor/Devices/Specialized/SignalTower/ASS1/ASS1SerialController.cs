/*
 * Controls a serial signal tower. Its open-time test asks the connected device for its name and
 * passes only when that name contains "ASS-1". Serial communication and frame building come from
 * the generic base through the two type arguments. The test outcome, pass or fail, is then
 * recorded against the port through SerialPort.SetBusyPortName.
 */
using Telbetor.ComponentModel;
using Telbetor.SF;
using System;

namespace Telbetor.Devices.Specialized.SignalTower.ASS1
{
    /// <summary>
    /// Контроллер управления ASS-1
    /// </summary>
    [ComponentDataStoragePlace("ASS1")]
    [ComponentDescription("CID_ASS1SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Alwais)]
    public class ASS1SerialController : SignalTowerSerialController<ASS1SerialCommunication, ASS1FrameBuilder>, ISignalTowerFunctionality
    {
        /// <summary>
        /// Контроллер
        /// </summary>
        public ASS1SerialController() : base()
        {
            this.SchemaImage = null;
            this.ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
        }

        /// <summary>
        /// Тестирование контроллера при открытии
        /// </summary>
        public override ControllerTestResult TestOpenedController()
        {
            // If the name lacks the marker, neither field is set here, so the result keeps the
            // values a new ControllerTestResult starts with.
            ControllerTestResult rv = new ControllerTestResult();
            try
            {
                //Если подключен ASS-1, то в поле Name будет содержаться "ASS-1"
                if (SerialCommunication.ObtainDeviceName().Contains("ASS-1"))
                {
                    rv.TestMessage = SerialCommunication.ObtainDeviceName();
                    rv.TestResult = true;
                }
            }
            catch (Exception ex)
            {
                rv.TestMessage = ex.Message;
                rv.TestResult = false;
            }
            // Runs after both the success path and the exception path, so the port's busy flag
            // always follows this test's outcome.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, rv.TestResult);

            return rv;
        }
    }
}
