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
    /// Реализация контролёра USB порта для Siglent5000.
    /// </summary>
    [ComponentDataStoragePlace("Siglent SPS5000X")]
    [ComponentDescription("CID_Siglent5000XSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.SendCommandRequiresClosedController)]
    public class Siglent5000XSerialController : VisaController<Siglent5000XSerialCommunication, SiglentFrameBuilder>, ILinearPowerSupplyFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice
    {
        #region Конструктор
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// <see cref="Siglent5000XSerialController<"/>
        /// получающий данные для подключения с ком порта.
        /// </summary>
        public Siglent5000XSerialController()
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
            // Sets the voltage, then the current limit, then enables the output. Each helper
            // already turns the output on, so the final call only repeats that state.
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
            // The output is enabled right after the set point is written. Calling this method
            // therefore always leaves the supply live.
            base.VisaCommunication.SetVoltage(voltage);
            base.VisaCommunication.SetOutPutOn();
        }

        /// <summary>
        /// Устанавливает отрицательное значение напряжения для отрицательного выхода.
        /// </summary>
        /// <param name="voltage">Значение напряжения в вольтах.</param>
        public void SetDCMinusVoltage(double voltage)
        {
            // This supply is driven as a single positive channel. Every negative-output member
            // throws with the device name prefixed to the message.
            throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "[{0}]{1}", base.Device.Name, Resources.E_DeviceOutOfRange));
        }

        /// <summary>
        /// Устанавливает позитивное значение напряжения для положительного выхода.
        /// </summary>
        /// <param name="voltage">Значение напряжения в вольтах.</param>
        /// <param name="maxCurrent">Значение максимально допустимого тока.</param>
        public void SetDCPlusVoltage(double voltage, double maxCurrent)
        {
            // Same sequence as SetDCVoltage: voltage first, then current, with the output left on.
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
            // Returns the measured value, not the programmed set point.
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
            // Writes the limit and then enables the output, so limiting the current also turns the
            // supply on.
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
            // Returns the measured channel current in amperes.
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
            // Only one channel is controlled, so "all outputs" means that single output.
            this.VisaCommunication.SetOutPutOff();
        }

        /// <summary>
        /// Производит запрос выпрямительного напряжения.
        /// </summary>
        /// <returns>Значение выпрямительного напряжения.</returns>
        public double ObtainDC()
        {
            // Returns the measured voltage reading of the channel.
            return this.VisaCommunication.GetMeasureVoltage();
        }

        /// <summary>
        /// Устанавливает состояние ожидания блока питания.
        /// </summary>
        /// <param name="state">При значении true переводит блок питания в ждущий режим, устанавливая выходное напряжение на блоке питания в ноль,
        /// при значении  false - возвращает прежнее ненулевое напряжение. При необходимости переключает блок питания из режима потенциостата в Силу Тока.</param>
        public void SetPowerSupplyStandby(bool state)
        {
            // True switches the output off and false switches it on. The set points stored in the
            // instrument are not changed, so turning back on restores the previous levels.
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
            // Starts as true so the search block runs. The flag is then reused to hold the outcome
            // of each probe.
            bool operationResult = true;
            if (operationResult)
            {
                // Obtain the currently plugged in VISA devices
                string[] resources = NationalInstruments.VisaNS.ResourceManager.GetLocalManager().FindResources(@"(USB|TCPIP)?*INSTR");
                // Ineratively try to connect with each device
                int k = 1;
                // The VISA pattern matches USB and TCPIP instrument resources. If none are found
                // the loop body never runs and the method returns false with the path cleared.
                int count = resources.Count();
                operationResult = false;
                foreach (string res in resources)
                {
                    // Cancellation is checked before each probe. Cancelling clears the path and
                    // returns false.
                    if (worker.CancellationPending == false)
                    {
                        // Progress is an integer percentage. For example, with 4 resources the
                        // second probe reports 2*100/4 = 50 and the text "res, [2/4]".
                        worker.ReportProgress(k * 100 / count, res + @", [" + k.ToString() + @"/" + count.ToString() + @"]");
                        k++;
                        try
                        {
                            // The candidate path is written into the settings before testing,
                            // because TestClosedController opens the connection from those
                            // settings.
                            base.ControllerSettings.VisaIdentityPath = res;
                            operationResult = this.TestClosedController().TestResult;
                            if (operationResult)
                            {
                                // The first resource whose identity matches the model stops the
                                // search and keeps its path.
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            // An exception from one resource counts as a miss, and the search goes
                            // on to the next.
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
                    // On failure or cancel the path is cleared, so no stale candidate from the
                    // last probe is kept.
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
            // Opens a connection, identifies the device and closes it again. All errors are turned
            // into a failed result rather than thrown.
            var res = new ControllerTestResult();
            try
            {
                base.InitializeVisaConnection();
                string deviceName = base.VisaCommunication.ObtainName();
                // Only an identity string containing "SPS5043X" is accepted. Any other reply is
                // reported as failed with the reply text in the message.
                if (deviceName.Contains("SPS5043X"))
                {
                    res.TestResult = true;
                    res.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, deviceName);
                }
                else
                {
                    res.TestResult = false;
                    res.TestMessage = @"[" + base.Device.Name + @"]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + deviceName;
                }
                // The connection is closed after identification. If anything throws earlier, the
                // catch block closes it.
                base.CloseVisaConnection();
            }
            catch (Exception e)
            {
                res.TestResult = false;
                res.TestMessage = "[" + base.Device.Name + "]" + e.Message;
                try
                {
                    base.CloseVisaConnection();
                }
                catch (Exception)
                {
                }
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
            // Same identity check as the closed test, but it uses the connection that is already
            // open and neither opens nor closes it.
            var res = new ControllerTestResult();
            try
            {
                string deviceName = base.VisaCommunication.ObtainName();
                if (deviceName.Contains("SPS5043X"))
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
            // The delegate assigns the captured result. The initial empty result is returned if
            // the delegate never runs.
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
            // Same pattern as the closed test, for an already open controller.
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
            // Reads identity fields from the comma-separated identification reply.
            DeviceDiscoveryResult res = new DeviceDiscoveryResult();
            try
            {
                // For a reply "A,B,C,D", the name is "A B", the serial number C and the version D.
                // Fewer than four fields raises IndexOutOfRangeException, which is caught and
                // reported as failure. The last field keeps any trailing line ending from the
                // reply.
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
            // Runs discovery through the background controller and returns whatever the delegate
            // assigned.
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
            // Returns the raw identification reply, including any trailing terminator.
            return base.VisaCommunication.ObtainName();
        }
        #endregion

        #region ISecureDevice Members

        /// <summary>
        /// Перевод устройства в переходное секурное состояние
        /// </summary>
        public void SecureDevice()
        {
            // Bringing the device to a secure state means switching its output off.
            this.SetAllPowerSupplyOutputsOff();
        }
        #endregion
    }
}
