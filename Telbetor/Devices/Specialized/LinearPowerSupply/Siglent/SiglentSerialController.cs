using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Specialized.Properties;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Telbetor.SF;




namespace Telbetor.Devices.Specialized.LinearPowerSupply.Siglent
{
    /// <summary>
    /// Реализация контролёра USB порта для Siglent SPD.
    /// </summary>
    [ComponentDataStoragePlace("Siglent SPD")]
    [ComponentDescription("CID_SiglentSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.SendCommandRequiresClosedController)]
    public class SiglentSerialController : VisaController<SiglentSerialCommunication, SiglentFrameBuilder>, ILinearPowerSupplyFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice
    {
        #region Конструктор
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// <see cref="SiglentSerialController<"/>
        /// получающий данные для подключения с ком порта.
        /// </summary>
        public SiglentSerialController()
            : base()
        {
            // No wiring diagram is shown for this device.
            base.SchemaImage = null;
        }

        #endregion

        #region ILinearPowerSupplyFunctionality
        /// <summary>
        /// Устанавливает значения напряжения и тока.
        /// </summary>
        /// <param name="voltage">Значение устанавливаемого напряжения.</param>
        /// <param name="maxCurrent">Значение максимально допустимого тока.</param>
        public void SetDCVoltage(double voltage, double maxCurrent)
        {
            // Voltage first, then current limit, then output on. The helpers already enable the
            // output.
            this.SetDCPlusVoltage(voltage);
            this.SetDCPlusMaxCurrent(maxCurrent);
            this.VisaCommunication.SetOutPutOn();
        }

        /// <summary>
        /// Устанавливает позитивное значение напряжения для положительного выхода.
        /// </summary>
        /// <param name="voltage">Значение напряжения в вольтах.</param>
        public void SetDCPlusVoltage(double voltage)
        {
            // Writing the voltage always leaves the output enabled.
            base.VisaCommunication.SetVoltage(voltage);
            base.VisaCommunication.SetOutPutOn();
        }

        /// <summary>
        /// Устанавливает отрицательное значение напряжения для отрицательного выхода.
        /// </summary>
        /// <param name="voltage">Значение напряжения в вольтах.</param>
        public void SetDCMinusVoltage(double voltage)
        {
            // Only the positive channel is driven. Negative-output members always throw with the
            // device name in the message.
            throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "[{0}]{1}", base.Device.Name, Resources.E_DeviceOutOfRange));
        }

        /// <summary>
        /// Устанавливает позитивное значение напряжения для положительного выхода.
        /// </summary>
        /// <param name="voltage">Значение напряжения в вольтах.</param>
        /// <param name="maxCurrent">Значение максимально допустимого тока.</param>
        public void SetDCPlusVoltage(double voltage, double maxCurrent)
        {
            // Same order as SetDCVoltage, ending with the output on.
            this.SetDCPlusVoltage(voltage);
            this.SetDCPlusMaxCurrent(maxCurrent);
            this.VisaCommunication.SetOutPutOn();
        }

        /// <summary>
        /// Устанавливает отрицательное значение напряжения для отрицательного выхода.
        /// </summary>
        /// <param name="voltage">Значение напряжения в вольтах.</param>
        /// <param name="maxCurrent">Значение максимально допустимого тока.</param>
        public void SetDCMinusVoltage(double voltage, double maxCurrent)
        {
            throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "[{0}]{1}", base.Device.Name, Resources.E_DeviceOutOfRange));
        }
        
        /// <summary>
        /// Получает значение напряжения для положительного выхода.
        /// </summary>
        /// <returns>Значение напряжения в вольтах.</returns>
        public double GetDCPlusVoltage()
        {
            // Returns the measured voltage, not the set point.
            return this.VisaCommunication.GetMeasureVoltage();
        }

        /// <summary>
        /// Получает значение напряжения для отрицательного выхода.
        /// </summary>
        /// <returns>Значение напряжения в вольтах.</returns>
        public double GetDCMinusVoltage()
        {
            throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "[{0}]{1}", base.Device.Name, Resources.E_DeviceOutOfRange));
        }

        /// <summary>
        /// Устанавливает позитивное значение максимального тока для положительного выхода.
        /// </summary>
        /// <param name="current">Значение максимального тока в амперах.</param>
        public void SetDCPlusMaxCurrent(double current)
        {
            // Writing the limit also turns the output on.
            this.VisaCommunication.SetCurrent(current);
            this.VisaCommunication.SetOutPutOn();
        }

        /// <summary>
        /// Устанавливает отрицательное значение максимального тока для отрицательного выхода.
        /// </summary>
        /// <param name="current">Значение максимального тока в амперах.</param>
        public void SetDCMinusMaxCurrent(double current)
        {
            throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "[{0}]{1}", base.Device.Name, Resources.E_DeviceOutOfRange));
        }

        /// <summary>
        /// Устанавливает позитивное значение максимального тока для положительного выхода.
        /// </summary>
        /// <param name="current">Значение максимального тока в амперах.</param>
        /// <param name="voltage">Значение напряжения в вольтах.</param>
        public void SetDCPlusMaxCurrent(double current, double voltage)
        {
            // Sends the voltage and the current limit.
            this.VisaCommunication.SetVoltage(voltage);//Фиксированно
            this.VisaCommunication.SetCurrent(current);
            this.VisaCommunication.SetOutPutOn(  );
        }

        /// <summary>
        /// Устанавливает отрицательное значение максимального тока для отрицательного выхода.
        /// </summary>
        /// <param name="current">Значение максимального тока в амперах.</param>
        /// <param name="voltage">Значение напряжения в вольтах.</param>
        public void SetDCMinusMaxCurrent(double current, double voltage)
        {
            throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "[{0}]{1}", base.Device.Name, Resources.E_DeviceOutOfRange));
        }

        /// <summary>
        /// Получает значение тока для положительного выхода.
        /// </summary>
        /// <returns>Значение тока в амперах.</returns>
        public double GetDCPlusCurrent()
        {
            return this.VisaCommunication.GetMeasureCurrent();
        }

        /// <summary>
        /// Получает значение тока для отрицательного выхода.
        /// </summary>
        /// <returns>Значение тока в амперах.</returns>
        public double GetDCMinusCurrent()
        {
           
            throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "[{0}]{1}", base.Device.Name, Resources.E_DeviceOutOfRange));
        }

        /// <summary>
        /// Устанавливает выходы выпрямителя в неактивное состояние.
        /// </summary>
        public void SetAllPowerSupplyOutputsOff()
        {
            // Only channel 1 is switched off.
            this.VisaCommunication.SetOutPutOff();
        }

        /// <summary>
        /// Производит запрос выпрямительного напряжения.
        /// </summary>
        /// <returns>Значение выпрямительного напряжения.</returns>
        public double ObtainDC()
        {
            // Returns the measured voltage of channel 1.
            return this.VisaCommunication.GetMeasureVoltage();
        }

        /// <summary>
        /// Устанавливает состояние ожидания блока питания.
        /// </summary>
        /// <param name="state">При значении true переводит блок питания в ждущий режим, устанавливая выходное напряжение на блоке питания в ноль,
        /// при значении  false - возвращает прежнее ненулевое напряжение. При необходимости переключает блок питания из режима потенциостата в Силу Тока.</param>
        public void SetPowerSupplyStandby(bool state)
        {
            // True switches the output off and false switches it on. The stored set points are
            // left unchanged.
            if (state)
            {
                this.VisaCommunication.SetOutPutOff();
            }
            else
            {
                this.VisaCommunication.SetOutPutOn();
            }
        }
        #endregion

        #region ISettingsAutodetection

        /// <summary>
        /// Operation to autodetect settings
        /// </summary>
        /// <param name="worker">Background colraborator</param>
        /// <returns>Returns true if the operation is successful, false otherwise.</returns>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            // Starts true so the search runs. If no resources are found the search fails and the
            // path is cleared.
            bool operationResult = true;
            if (operationResult)
            {
                // Obtain the currently plugged in VISA devices
                string[] resources = NationalInstruments.VisaNS.ResourceManager.GetLocalManager().FindResources(@"(USB|TCPIP)?*INSTR");
                // Ineratively try to connect with each device
                int k = 1;
                int count = resources.Count();
                operationResult = count > 0;
                foreach (string res in resources)
                {
                    if (worker.CancellationPending == false)
                    {
                        // Integer percentage of probes started. For example, with 3 resources the
                        // third probe reports 3*100/3 = 100.
                        worker.ReportProgress(k * 100 / count, res + @", [" + k.ToString() + @"/" + count.ToString() + @"]");
                        k++;
                        try
                        {
                            // The path must be set before the test, because the test opens the
                            // connection from the settings.
                            base.ControllerSettings.VisaIdentityPath = res;
                            operationResult = this.TestClosedController().TestResult;
                            if (operationResult)
                            {
                                // Stops at the first resource that identifies as a supported
                                // model.
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            operationResult = false;
                        }
                    }
                    else
                    {
                        operationResult = false;
                        break;
                    }
                }

                // If we failed, we clear the path
                if (operationResult == false)
                {
                    // Clears the path after a failed or cancelled search.
                    base.ControllerSettings.VisaIdentityPath = string.Empty;
                }
            }
            return operationResult;
        }
        #endregion

        #region IControllerTestability

        /// <summary>
        /// Performs a test of the currently closed device controller settings.
        /// </summary>
        /// <returns>
        /// Returns device controller settings test result.
        /// </returns>
        public ControllerTestResult TestClosedController()
        {
            var res = new ControllerTestResult();
            try
            {
                // Opens, identifies and closes the connection. Any exception becomes a failed
                // result with the device name prefixed.
                base.InitializeVisaConnection();
                string deviceName = base.VisaCommunication.ObtainName();
                // Accepts any identity reply containing one of the three model names. The match is
                // a case-sensitive substring match.
                if (deviceName.Contains("SPD3303") || deviceName.Contains("SPD1168X") || deviceName.Contains("SPD1305X"))
                {
                    res.TestResult = true;
                    res.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, deviceName);
                }
                else
                {
                    res.TestResult = false;
                    res.TestMessage = @"[" + base.Device.Name + @"]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + deviceName;
                }
                // Also closed in the catch block if identification throws.
                base.CloseVisaConnection();
            }
            catch (Exception e)
            {
                try
                {
                    base.CloseVisaConnection();
                }
                catch (Exception)
                {
                }
                res.TestResult = false;
                res.TestMessage = "[" + base.Device.Name + "]" + e.Message;
            }
            return res;
        }

        /// <summary>
        /// Performs a test of the currently oppened device controller settings.
        /// </summary>
        /// <returns>
        /// Returns device controller settings test result.
        /// </returns>
        public ControllerTestResult TestOpenedController()
        {
            var res = new ControllerTestResult();
            try
            {
                // Uses the already open connection and leaves it open.
                string deviceName = base.VisaCommunication.ObtainName();
                if (deviceName.Contains("SPD3303") || deviceName.Contains("SPD1168X") || deviceName.Contains("SPD1305X"))
                {
                    res.TestResult = true;
                    res.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, deviceName);
                }
                else
                {
                    res.TestResult = false;
                    res.TestMessage = @"[" + base.Device.Name + @"]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + deviceName;
                }
            }
            catch (Exception e)
            {
                res.TestResult = false;
                res.TestMessage = @"[" + base.Device.Name + @"]" + e.Message;
            }
            return res;
        }

        /// <summary>
        /// Performs a test of the currently closed device controller settings in the background.
        /// </summary>
        /// <returns>Returns device controller settings test result.</returns>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();
            // Returns the result assigned by the delegate, or the initial empty one if the
            // delegate did not run.
            this.BackgroundProcedureController.Run(delegate { result = TestClosedController(); return null; }, Telbetor.Devices.Specialized.Properties.Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        /// <summary>
        /// Performs a test of the currently oppened device controller settings in the background.
        /// </summary>
        /// <returns>
        /// Returns device controller settings test result.
        /// </returns>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();
            this.BackgroundProcedureController.Run(delegate { result = TestOpenedController(); return null; }, Telbetor.Devices.Specialized.Properties.Resources.M_TestingDeviceControllerSettings);
            return result;
        }
        #endregion

        #region IDiscoverableDeviceController

        /// <summary>
        /// Obtain device parameters;
        /// </summary>
        /// <returns>
        /// Returns discovery operation result.
        /// </returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult res = new DeviceDiscoveryResult();
            try
            {
                // For a reply "A,B,C,D", the name is "A B", the serial number C and the version D.
                // Fewer than four fields throws, and that is reported as failure.
                string[] deviceName = Regex.Split(base.VisaCommunication.ObtainName(), @",");
                res.DeviceName = deviceName[0] + @" " + deviceName[1];
                res.SerialNumber = deviceName[2];
                res.SoftwareVersion = deviceName[3];
                res.ErrorMessage = @"[" + base.Device.Name + @"]" + Resources.M_OperationComplete;
                res.OperationResult = true;
            }
            catch (Exception ex)
            {
                res.OperationResult = false;
                res.ErrorMessage = @"[" + base.Device.Name + @"]" + ex.Message;
            }
            return res;
        }

        /// <summary>
        /// Obtain device parameters in background;
        /// </summary>
        /// <returns>
        /// Returns discovery operation result.
        /// </returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            this.BackgroundProcedureController.Run(delegate { result = ObtainDeviceDiscoveryParameters(); return null; }, Telbetor.Devices.Specialized.Properties.Resources.M_GettingDeviceAdditionalInformations);
            return result;
        }
        #endregion

        #region IDeviceControllerIdentification

        /// <summary>
        /// Method must return device printable name.
        /// </summary>
        /// <returns>
        /// Returns device printable name.
        /// </returns>
        public string ObtainDeviceName()
        {
            // Returns the identification reply unchanged.
            return base.VisaCommunication.ObtainName();
        }
        #endregion

        #region ISecureDevice Members

        /// <summary>
        /// Перевод устройства в переходное секурное состояние
        /// </summary>
        public void SecureDevice()
        {
            // The secure state is the output switched off.
            this.SetAllPowerSupplyOutputsOff();
        }
        #endregion
    }
}
