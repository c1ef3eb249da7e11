/*
 * Decides whether an opened port has a PVM1021 behind it. It reuses the PVM1020 controller
 * pattern, including its coefficient memory map, and replaces only the open-port test: the test
 * asks the device for its name and accepts it when that name, with hyphens removed, contains
 * PVM1021.
 */
using System;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020;
using Telbetor.Devices.Loggers;
using Telbetor.Devices.Properties;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enums;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Others.PVM.PVM1021
{
    /// <summary>
    /// Класс, описывающий контроллер управления последовательным
    /// портом устройства PVM1021
    /// </summary>
    [ComponentDataStoragePlace("PVM1021SerialController")]
    [ComponentDescription("CID_PVM1021SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnOpen)]
    public class PVM1021SerialController : PVM1020PatternSerialController
    {
        #region Конструкторы

        /// <summary>
        /// Создание экземпляра
        /// </summary>
        public PVM1021SerialController()
            : base()
        { }

        #endregion

        #region Переопределяемые методы

        /// <summary>
        /// Выполнение процесса аутентификации устройства.
        /// </summary>
        /// <returns>
        /// Результат проверки; <b>TestResult = true</b> - если устройство успешно аутентифицировано.
        /// </returns>
        public override ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();

            try
            {
                String deviceProgrammHardwareKernelRevision = SerialCommunication.ObtainDeviceName();

                // Hyphens are stripped before matching, so a reply such as PVM-1021 also passes.
                // An empty or non-matching reply never sets TestResult to true.
                if (deviceProgrammHardwareKernelRevision.Length > 0
                    && deviceProgrammHardwareKernelRevision.Replace("-", string.Empty).Contains("PVM1021"))
                    result.TestResult = true;

            }
            catch (Exception exception)
            {               
                // Any exception from the query becomes a failed result that carries the
                // exception's message, instead of being propagated to the caller.
                result.TestMessage = exception.Message;
                result.TestResult = false;
            }

            // Runs after both the success and the failure path. It records this device's name
            // against the port, together with whether the test passed.
            SerialPort.SetBusyPortName(this.Device.Name, SerialPort.PortName, result.TestResult);

            return result;
        }

        #endregion
    }
}
