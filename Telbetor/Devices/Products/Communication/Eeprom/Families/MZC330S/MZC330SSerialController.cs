/*
 * Adjusts the device check for another meter while inheriting serial-number handling, port setup
 * and discovery unchanged from the MZC320S controller. Its single override, TestOpenedController,
 * repeats the inherited check step for step and additionally accepts a reply that contains
 * "MZC320".
 */
using System;
using System.Globalization;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC320S;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC330S
{
    /// <summary>
    /// Reprezentuje kontroler do miernika MZC330S    
    /// </summary>
    /// <typeparam name="TSerialPortCommunication"></typeparam>
    public abstract class MZC330SSerialController<TSerialPortCommunication> : MZC320SSerialController<TSerialPortCommunication>
        where TSerialPortCommunication : MZC320SSerialPortCommunication, new()
    {        
        /// <summary>
        /// Sprawdza, czy kontroler jest obsługiwany przez sterownik dla podanego urządzenia.
        /// </summary>
        /// <returns>
        /// Informacje o wyniku sprawdzania.
        /// </returns>
        /// <exception cref="ObjectDisposedException"><c>EepromSerialDeviceController</c> is disposed.</exception>
        public override ControllerTestResult TestOpenedController()
        {
            // TestResult is set to true only inside the matching branch below, and to false when
            // an exception occurs.
            var result = new ControllerTestResult();
            try
            {
                // device name from meter
                var deviceName = Device.Name;
                // Removing hyphens lets "MZC-330S" in the device name compare as "MZC330S" against
                // the reply, which has its hyphens removed too.
                deviceName = deviceName.Replace("-", string.Empty);
                // device name from controller
                var controllerName = SerialCommunication.ObtainDeviceName().ToUpper();
                // device serial number from controller
                var deviceSerialNumber = ObtainSerialNumber();
                var meterType = (uint)ReadDeviceParameterFromMemory("Metertype", DeviceParameterValueType.UInt32);
                // An empty reply from the controller leaves the test failed and sets no message.
                if (!controllerName.Length.Equals(0))
                {
                    var tempName = controllerName;
                    tempName = tempName.Replace("-", string.Empty);
                    // Passes when the hyphen-free, uppercased reply contains the device name,
                    // "MZC320" or "MZC3XX", or when the meter type is 0 or 0xFFFF. A reply of
                    // "MZC-320S" therefore passes even if the device name differs.
                    if (tempName.Contains(deviceName) || tempName.Contains("MZC320") || tempName.Contains("MZC3XX") ||
                        (!tempName.Contains("MZC3XX") && (meterType.Equals(0) || meterType.Equals(0xFFFF))))
                    {
                        result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}",
                                                           Resources.M_ConnectionSetWith,
                                                           controllerName + ", " + deviceSerialNumber);
                        result.TestResult = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the name, serial number or meter type reads become a failed
                // result carrying their message.
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            // Called on both paths with the final outcome.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
            return result;
        }
    }
}
