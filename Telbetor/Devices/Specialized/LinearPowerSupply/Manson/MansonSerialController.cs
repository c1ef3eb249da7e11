using Telbetor.Devices;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Specialized.LinearPowerSupply.Manson;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using System;
using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Manson
{
    /// <summary>
    /// Контроллер для мансона PSP603 один из ста. Судя по протоколу, подходит для других устройств
    /// </summary>
    [ComponentDescription("CID_MansonSerialController")]
    [ComponentDataStoragePlace("Manson")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnClickOK)]
    public partial class MansonSerialController : SerialPortDeviceController<MansonSerialCommunication, MansonFrameBuilder, SerialPortDeviceControllerSettings>, ILinearPowerSupplyFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice
    {
        public MansonSerialController()
        {
            SchemaImage = null;
        }

        /// <summary>
        /// Выполняет получение информации об устройстве.
        /// </summary>
        /// <returns>Возвращает объект, содержащий информацию об устройстве ,полученную в результате обмена с ним.</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();

            try
            {
                byte[] queryResult =SerialCommunication.GetRSAddress();

                // A new result is assumed to start as successful; this branch runs only if its
                // constructor sets OperationResult to false.
                if (result.OperationResult== false)
                {
                    result.OperationResult = false;
                    result.ErrorMessage = "[" + Device.Name + "]" + Resources.E_OperationInterrupted;
                    return result;
                }
                // The stand expects the supply to report the address "000"; any other address is
                // rejected.
                if ((queryResult[0] != 0x30)  ||
                    (queryResult[1]!= 0x30)  ||
                    (queryResult[2] != 0x30))
                {                   
                    result.OperationResult = false;
                    result.ErrorMessage = "[" + Device.Name + "]" + Resources.E_BadAddressDevice;
                    return result;
                }

                result.DeviceName = Device.Name;
            }
            catch (Exception ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = "[" + Device.Name + "]" + ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Инициирует фоновую задачу получения информации об устройстве, после чего возвращает управление(в том числе интерфейс пользователя).
        /// </summary>
        /// <returns>Возвращает объект, содержащий информацию об устройстве ,полученную в результате обмена с ним.</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            // The result is replaced inside the background procedure; the caller sees the new
            // value only if Run waits for the procedure to finish.
            BackgroundProcedureController.Run(() =>
            {
                result = ObtainDeviceDiscoveryParameters();
                return null;
            }, Resources.M_GettingDeviceAdditionalInformations);
            return result;
        }


        public string ObtainDeviceName()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Выдать на линейном источнике питания устройства напряжения указанного размера
        /// </summary>
        /// <param name="voltage">напряжение,которое должно быть выдано</param>
        /// <param name="maxCurrent">ограничение максимального тока питания, выдаваемый линейным источником относительно указанного напряжения</param>
        public void SetDCVoltage(double voltage, double maxCurrent)
        {

            // Voltage and current limit are set before the output is enabled, so the output never
            // switches on with the old setpoints.
            SetDCPlusVoltage(voltage);
            SetDCPlusMaxCurrent(maxCurrent);
            // Standby false means output on: the argument goes straight to SetOutputState, and
            // '0' switches the output on.
            SetPowerSupplyStandby(false);
        }

        /// <summary>
        /// Получает значение напряжения, которое контролирует линейный источник питания
        /// </summary>       
        public double ObtainDC()
        {
            double result = double.NaN;

            BackgroundProcedureController.Run(() =>
            {
                double voltage, current;
                SerialCommunication.GetMeasurments(out voltage, out current);
                result = voltage;
                return null;
            }, Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        public void SetAllPowerSupplyOutputsOff()
        {
            // Standby true sends output state 1 here, while SetPowerSupplyStandby documents false
            // as the state that enables the output; check the mapping on the device before
            // changing either call.
            SetPowerSupplyStandby(true);
        }

      

        /// <summary>
        /// Выключает выход линейного источника питания. 
        /// В случае, когда выход не выключен, слишком резкое включение этого выхода может создавать очень резкие перепады тока и напряжения у устройства, что выводит устройство из рабочего состояния. 
        /// Поэтому рекомендуется после непосредственного включения выхода, поставить задержку на включение и только после этого переводить источник в stanby режим.         
        /// </summary>
        /// <param name="state">Задает состояние выхода. Если false - то необходимо задать значения тока и напряжения с помощью методов SetDCPlusVoltage() и  SetDCPlusMaxCurrent()       </param>
        public void SetPowerSupplyStandby(bool state)
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetOutputState(state);
                return null;
            }, Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }
        public void SetDCPlusVoltage(double voltage)
        {

            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetVoltage(voltage);
                return null;
            }, Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }
        public void SetDCMinusVoltage(double voltage)
        {
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }
        /// <summary>
        /// Both overloads also switch the output on through SetDCVoltage.
        /// </summary>
        public void SetDCPlusVoltage(double voltage, double maxCurrent)
        {
            SetDCVoltage(voltage, maxCurrent);
        }
        public void SetDCMinusVoltage(double voltage, double maxCurrent)
        {
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }
        public double GetDCPlusVoltage()
        {
            return ObtainDC();
        }
        public double GetDCMinusVoltage()
        {
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }
        public void SetDCPlusMaxCurrent(double current)
        {

            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetCurrent(current);
                return null;
            }, Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }
        public void SetDCMinusMaxCurrent(double current)
        {
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }
        /// <summary>
        /// Arguments are swapped because SetDCVoltage takes voltage first.
        /// </summary>
        public void SetDCPlusMaxCurrent(double current, double voltage)
        {
            SetDCVoltage(voltage, current);
        }
        public void SetDCMinusMaxCurrent(double current, double voltage)
        {
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }
        public double GetDCPlusCurrent()
        {
            double result = double.NaN;

            BackgroundProcedureController.Run(() =>
            {

                double voltage, current;
                SerialCommunication.GetMeasurments(out voltage, out current);
                result = current;
                return null;

            }, Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }
        public double GetDCMinusCurrent()
        {
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }

        /// <summary>
        /// Устанавливает первоначальные параметры для драйвера COM порта
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (SerialPort.ImportPortProperties() == false)
            {
                return false;
            }

            DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;
            CommunicationTimeouts communicationTimeouts = SerialPort.Timeouts;

            deviceControlBlock.BaudRate = Baudrate.Bauds9600;

            deviceControlBlock.Parity = Parity.NoParity;
            
            deviceControlBlock.StopBits = StopBits.One;
            
            deviceControlBlock.ByteSize = 8;
            
            // CR is set as the EOF character to match the CR that ends every frame.
            deviceControlBlock.EofCharacter = 0x0d;
            
            deviceControlBlock.RtsControl = RtsControl.Disable;
            // DTR stays enabled on this port; the Idrc driver instead toggles DTR around each
            // write.
            deviceControlBlock.DtrControl = DtrControl.Enable;

            // Up to 150 ms gap between bytes, and 300 ms plus 30 ms per byte in total, before a
            // read ends.
            communicationTimeouts.ReadIntervalTimeout = 150U;            
            communicationTimeouts.ReadTotalTimeoutConstant = 300U;
            communicationTimeouts.ReadTotalTimeoutMultiplier = 30U;
            communicationTimeouts.WriteTotalTimeoutConstant = 100U;
            communicationTimeouts.WriteTotalTimeoutMultiplier = 30U;

            SerialPort.SetTimeouts(communicationTimeouts, SerialPort.Delays);
            SerialPort.SetDeviceControlBlock(deviceControlBlock);
            // Clears pending input and output so stale bytes are not taken as the next reply.
            SerialPort.Purge(true, true, true, true);

            if (SerialPort.SetPortProperties() == false)
            {
                throw new InvalidPortSettingsException();
            }

            return true;

        }

        public void SecureDevice()
        {
            // Leaving a device safe only switches the output state; the setpoints are left as they
            // are.
            SetAllPowerSupplyOutputsOff();
        }

    }

}
