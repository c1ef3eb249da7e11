/*
 * Gives callers typed PVM1020 operations and delegates each one to SerialCommunication, casting
 * enum arguments to bytes or EEPROM addresses. Coefficients are read and written through the base
 * ReadSingle and WriteSingle, with the enum value as the address. The port must first be set up by
 * ConfigureSerialPortInitialParameters. That method imports the current properties, overwrites the
 * line and timeout settings, purges and writes them back. TestOpenedController checks the device
 * name and records the outcome against the port.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Utilities;
using System.Collections.Generic;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enum;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020
{
    /// <summary>
    /// Этот класс создаёт экземпляр нужной транзакции и возвращает данные распарсенные из полученного
    /// из транзакции массива байт  
    /// </summary>
    /// <typeparam name="TSerialPortCommunication"></typeparam>
    /// <typeparam name="TFrameBuilder"></typeparam>
    public class PVM1020SerialController<TSerialPortCommunication, TFrameBuilder>
        : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : PVM1020SerialPortCommunication<TFrameBuilder>, new() where TFrameBuilder : PVM1020FrameBuilder, new()
    {
        /// <summary>
        /// Enum.GetName yields the member's own name, so this returns "A_BAT" and the next property
        /// returns "B_BAT".
        /// </summary>
        public override string CoeffABattery
        {
            get { return System.Enum.GetName(typeof(Coefficients), Coefficients.A_BAT); }
        }
        public override string CoeffBBattery
        { 
            get { return System.Enum.GetName(typeof(Coefficients), Coefficients.B_BAT); } 
        }

        protected override string AutodetectPortName
        {
            get { return "Bluetooth"; }
        }


        #region Configuration

        /// <summary>
        /// Метод конфигурирования ком-порта произведён снаружи, т.к. все параметры из 
        /// app.config аплликативом не читаются
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // An import failure returns false before anything is changed. A failure when writing
            // the settings back throws InvalidPortSettingsException instead, so callers see the
            // two failures differently.
            if (!SerialPort.ImportPortProperties()) return false;

            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts timeouts = SerialPort.Timeouts;

            // установка нужных params
            dcb.BaudRate = Baudrate.Bauds115200; // скорость обмена
            // Together with the baud rate and byte size, the line runs at 115200 baud with 8 data
            // bits, even parity and one stop bit.
            dcb.Parity = Parity.EvenParity; // тип контроля четности
            dcb.StopBits = StopBits.OneStopBit;// установка кол-ва стоповых бит 
            dcb.ByteSize = 8;
            dcb.EofCharacter = 0xC8;// установка конца файла
            // RTS is held enabled and DTR disabled, while CTS, DSR and XON/XOFF flow control are
            // all switched off.
            dcb.RtsControl = RtsControl.Enabled;// взаимодействие по Rts
            dcb.DtrControl = DtrControl.Disable;// работа по Dtr
            dcb.OutXCtsFlow = false;//триггер Cts
            dcb.OutXDsrFlow = false;//триггер Dsr
            dcb.InX = false;// триггер входного потока
            dcb.OutX = false;//триггер выходного потока


            // These timeouts stay in force for normal traffic. ObtainDeviceName swaps in its own
            // values for one exchange and then restores the ones read from the port.
            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = 1500;
            timeouts.ReadTotalTimeoutMultiplier = 1;
            timeouts.WriteTotalTimeoutConstant = 500;
            timeouts.WriteTotalTimeoutMultiplier = 2;
            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
            // Purge is called with all four flags set before the new settings are committed.
            SerialPort.Purge(true, true, true, true);
            if (!SerialPort.SetPortProperties()) throw new InvalidPortSettingsException();
            return true;
        }

        #endregion

        #region Реализация интерфейса IEepromDevice

        /// <summary>
        /// The float from MeasureNoScaleAvg is widened to double.
        /// </summary>
        public override double GetSupplyVoltageBit()
        {
            // Supply voltage is the unscaled average measured on the BATTERY range.
            return SerialCommunication.MeasureNoScaleAvg((byte)Ranges.BATTERY);
        }
        #endregion

        #region Специфические для этого контроллера функции
        /// <summary>
        /// At the communication level, clearing is just selecting channel 0.
        /// </summary>
        public void ClearAll()
        {
            SerialCommunication.ClearAll();
        }

        public float MeasureNoScale(Ranges ranges)
        {
            return SerialCommunication.MeasureNoScaleAvg((byte)ranges);
        }

        /// <summary>
        /// Throws AnswerIncorrectException unless exactly 10 bytes arrive.
        /// </summary>
        public RmsAvgResult MeasureScaleAvgRms(Ranges ranges)
        {
            return SerialCommunication.MeasureScaleAvgRms((byte)ranges);
        }

         public void SetChannel(Channel channel)
        {
            SerialCommunication.SetChannel((byte)channel);
        }

        /// <summary>
        /// The Coefficients value, cast to ushort, is the EEPROM address of the stored single.
        /// WriteCoefficient uses the same address.
        /// </summary>
        public float ReadCoefficient(Coefficients coeff)
         {
             return  ReadSingle((ushort)coeff);
         }

        public void WriteCoefficient(Coefficients coeff, float value)
         {
             WriteSingle((ushort) coeff, value);
         }
       
        public void ResetDiagnosticTimers()
        {
            SerialCommunication.ResetDiagnosticTimers();
        }

        public List<ServiceCountersContainer> ServiceCountersGet()
        {
            return SerialCommunication.ServiceCountersGet();
        }

        public void ResetSettings()
        {
            SerialCommunication.ResetSettings();
        }

        public FatalErrors GetFatalErrors()
        {
            return SerialCommunication.FatalErrorsGet();
        }
        
        public void ClearCriticalErrors()
        {
            SerialCommunication.ResetCriticalErrors();
        }

        /// <summary>
        /// The result is the first two bytes of the reply read as an unsigned 16-bit value, so it
        /// ranges from 0 to 65535.
        /// </summary>
        public int GetAdditionalParameter(AdditionalParameters additionalParameter)
        {
            return SerialCommunication.GetAdditionalParameters(additionalParameter);
        }
        #endregion

        /// <summary>
        /// TestResult stays false unless the name check passes. Any exception is caught, and its
        /// message is stored instead of being thrown.
        /// </summary>
        public override ControllerTestResult TestOpenedController()
        {
            ControllerTestResult res = new ControllerTestResult();
            try
            {
                var devName = SerialCommunication.ObtainDeviceName();
                // Dashes are removed before matching, so "PVM-1020" and "PVM1020-X" both pass,
                // while an empty name fails at once.
                if (devName.Length > 0 && devName.Replace("-", string.Empty).Contains("PVM1020"))
                    res.TestResult = true;
            }
            catch (System.Exception e)
            {
                res.TestMessage = e.Message;
                res.TestResult = false;
            }

            // Runs after both success and failure, so the port's busy record always follows this
            // test's result.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, res.TestResult);
            return res;
        }
    }
}
