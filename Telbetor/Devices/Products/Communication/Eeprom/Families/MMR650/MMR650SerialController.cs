/*
 * Drives MMR650-family devices over a serial port. It configures the port, writes the serial
 * number and production stamp into the EEPROM image, and checks that the connected controller
 * matches the selected device. It also forwards measurement, gain, range and setup commands to the
 * SerialCommunication object, whose frames come from the MMR650FrameBuilder type parameter.
 * Measurement wrappers pre-set their outputs to NaN. After the device call, any value still NaN is
 * treated as failure: the wrapper gets the meter's warning text through the supplied
 * IViewWarningsAndState and throws ValueIncorrectException. ConfigureSerialPortInitialParameters
 * is where the port gets its line settings before other calls.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Communication.General.ProductVisitors;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Properties;
using Telbetor.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650
{
    /// <summary>
    /// Предоставляет методы для считывания и записи данных для устройств семейства MMR650 и родственных, обменивающихся с EEPROM через СОМ-порт
    /// </summary>
    public abstract class MMR650SerialController<TSerialPortCommunication, TFrameBuilder>
        : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : MMR650SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : MMR650FrameBuilder, new()
    {
        /// <summary>
        /// Коэффициент Кив
        /// </summary>
        public override string CoeffABattery { get => string.Empty; }
        /// <summary>
        /// Коэффициент Кву
        /// </summary>
        public override string CoeffBBattery { get => string.Empty; }

        /// <summary>
        /// Конфигурирует СОМ-порт, к которому подключен прибор
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // If the stored port properties cannot be imported the method returns false and
            // changes nothing on the port.
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }
            var deviceControlBlock = SerialPort.DeviceControlBlock;
            var timeouts = SerialPort.Timeouts;
            var delays = SerialPort.Delays;

            // Line format is 19200 baud, eight data bits, even parity, one stop bit, with RTS on,
            // DTR off and no hardware or XON/XOFF flow control.
            deviceControlBlock.BaudRate = Baudrate.Bauds19200;
            deviceControlBlock.Parity = Parity.EvenParity;
            deviceControlBlock.StopBits = StopBits.ONESTOPBIT;
            deviceControlBlock.ByteSize = 8;
            //необходимо для включения контроля четности
            deviceControlBlock.EofCharacter = 200;
            deviceControlBlock.RtsControl = RtsControl.Enabled;
            deviceControlBlock.DtrControl = DtrControl.Disabled;
            deviceControlBlock.OutXCtsFlow = false;
            deviceControlBlock.OutXDsrFlow = false;
            deviceControlBlock.InX = false;
            deviceControlBlock.OutX = false;
            // Zero interval and multiplier values leave only the constant totals, so each read and
            // write gets a fixed time budget whatever its length.
            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = 1000;
            timeouts.ReadTotalTimeoutMultiplier = 0;
            timeouts.WriteTotalTimeoutConstant = 100;
            timeouts.WriteTotalTimeoutMultiplier = 0;

            // The edited control block and timeouts are applied and the buffers purged before the
            // final commit; an import failure returns false, but a failed commit throws
            // InvalidPortSettingsException.
            SerialPort.SetDeviceControlBlock(deviceControlBlock);
            SerialPort.SetTimeouts(timeouts, delays);
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }
            return true;
        }

        /// <summary>
        /// Устанавливает серийный номер устройства
        /// </summary>
        /// <param name="serialNumber"></param>
        public override void SetSerialNumber(string serialNumber)
        {
            // The production stamp is taken from the local clock at the moment of the call and
            // stored as BCD bytes.
            DateTime productionDate = DateTime.Now;
            // Only the last two digits of the year are kept by subtracting 2000 before BCD
            // conversion.
            byte productionYear = ConvertToBcd((byte)(productionDate.Year - 2000));
            byte productionMonth = ConvertToBcd((byte)productionDate.Month);
            byte productionDay = ConvertToBcd((byte)productionDate.Day);
            byte productionHour = ConvertToBcd((byte)productionDate.Hour);
            byte productionMinute = ConvertToBcd((byte)productionDate.Minute);
            byte productionSecond = ConvertToBcd((byte)productionDate.Second);
            MemoryStream memoryStream = new();
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            // The first 0x80 EEPROM bytes are loaded into the stream so that bytes not overwritten
            // below are written back unchanged.
            binaryWriter.Write(SerialCommunication.ReadEeprom(0, 0x80));
            memoryStream.Position = 0x00;
            // The first six characters become bytes 0 to 5 by a plain char-to-byte cast; a string
            // shorter than six characters throws IndexOutOfRangeException before anything is
            // written to the device.
            binaryWriter.Write((byte)serialNumber[0]);
            binaryWriter.Write((byte)serialNumber[1]);
            binaryWriter.Write((byte)serialNumber[2]);
            binaryWriter.Write((byte)serialNumber[3]);
            binaryWriter.Write((byte)serialNumber[4]);
            binaryWriter.Write((byte)serialNumber[5]);
            memoryStream.Position = 0x0a;
            binaryWriter.Write((byte)0x00);// пишем, потому что сейчас идет подготовка данных, а после записи прибор перезагрузиться
            binaryWriter.Write((byte)0x00);
            // After writing bytes 0x0A and 0x0B the reader looks at byte 0x0C; 0xFF there means no
            // first stamp exists yet, so the position steps back to 0x0C and the stamp fills 0x0C
            // to 0x11.
            if (binaryReader.ReadByte() == 0xff)
            {
                memoryStream.Position--;
                binaryWriter.Write(productionYear);
                binaryWriter.Write(productionMonth);
                binaryWriter.Write(productionDay);
                binaryWriter.Write(productionHour);
                binaryWriter.Write(productionMinute);
                binaryWriter.Write(productionSecond);
            }
            else
            {
                // Reading byte 0x0C left the position at 0x0D, and adding five lands on 0x12, so
                // an existing first stamp is kept.
                memoryStream.Position += 5;
            }
            // On both branches the position is now 0x12, so bytes 0x12 to 0x17 always receive the
            // current stamp.
            binaryWriter.Write(productionYear);
            binaryWriter.Write(productionMonth);
            binaryWriter.Write(productionDay);
            binaryWriter.Write(productionHour);
            binaryWriter.Write(productionMinute);
            binaryWriter.Write(productionSecond);
            memoryStream.Position = 0;
            // The whole 128-byte image is read back from the start, passed to AppendCrc and
            // written to the device in one EEPROM write.
            byte[] eeprom = binaryReader.ReadBytes(128);
            StandardCrcHelper.AppendCrc(eeprom);
            SerialCommunication.WriteEeprom(0, eeprom, 0x80);
        }

        /// <summary>
        /// Устанавливает усиление тока
        /// </summary>
        /// <param name="currentGain"></param>
        public void SetCurrentGain(CurrentGainEnum currentGain)
        {
            SerialCommunication.SetCurrentGain(currentGain);
        }
        public void DisableJtag()
        {
            // The device is put into UPDATE mode before the disable command is sent.
            SerialCommunication.EnterMode(MeterModeEnum.UPDATE);
            SerialCommunication.DisableJtag();
        }
        public string ViewWarningsAndState()
        {
            string meterWarnings = String.Empty;
            SerialCommunication.ViewWarningsAndState(out meterWarnings);
            return meterWarnings;
        }
        public void CheckBananaConnectorProtection(out bool isDetected)
        {
            isDetected = false;
            SerialCommunication.CheckBananaConnectorProtection(out isDetected);
        }
        public void StopMeasurmentSequence()
        {
            SerialCommunication.StopMeasurmentSequence();
        }
        public void SetVoltageGain(VoltageGainEnum voltageGain)
        {
            SerialCommunication.SetVoltageGain(voltageGain);
        }

        public void SetVoltageRange(VoltageRangeEnum voltageRange)
        {
            SerialCommunication.SetQuickVoltmeterRange(voltageRange);
        }
        public void SetCurrentRange(CurrentRangeEnum currentRange)
        {
            SerialCommunication.SetCurrentRange(currentRange);
        }
        public void SetGenerator(PWMEnum pwm)
        {
            SerialCommunication.SetGenerator(pwm);
        }
        public void SetAmplifiere(VoltageGainEnum voltageGain, CurrentGainEnum currentGain,
            MeasurmentTypeEnum measurmentType)
        {
            SerialCommunication.SetAmplifiere(voltageGain, currentGain, measurmentType);
        }
        public void SetAddressMac(MacAddressInterfaceEnum interfaceType, string macAddress)
        {
            SerialCommunication.SetAddressMac(interfaceType, macAddress);
        }
        public void SetMeterType(MeterTypeEnum meterType)
        {
            SerialCommunication.SetMeterType(meterType);
        }
        public void SetCloseTransmitionUi()
        {
            SerialCommunication.SetCloseTransmitionUi();
        }
        public void MeasureResistance(byte sampleCount, out float resultForwardValue, out float resultReverseValue,
            IViewWarningsAndState viewWarnings)
        {
            // NaN is the failure marker: any output the device call leaves as NaN makes
            // CheckValueShowWarnings throw.
            resultForwardValue = float.NaN;
            resultReverseValue = float.NaN;
            SerialCommunication.MeasureResistance(sampleCount, out resultForwardValue, out resultReverseValue);
            CheckValueShowWarnings(viewWarnings, resultForwardValue, resultReverseValue);
        }
        public void Measure(byte sampleCount, MeasurmentTypeEnum measureType, MeasureDirectionEnum measureDirection,
            out float resultValue, IViewWarningsAndState viewWarnings)
        {
            resultValue = float.NaN;
            SerialCommunication.Measure(sampleCount, measureType,
                measureDirection, out resultValue);
            CheckValueShowWarnings(viewWarnings, resultValue);
        }
        public void MeasureVoltage(byte sampleCount, out float resultVoltageValue, out float resultCurrentValue,
            IViewWarningsAndState viewWarnings)
        {
            resultVoltageValue = float.NaN;
            resultCurrentValue = float.NaN;
            SerialCommunication.MeasureVoltage(sampleCount, out resultVoltageValue, out resultCurrentValue);
            CheckValueShowWarnings(viewWarnings, resultVoltageValue, resultCurrentValue);
        }
        public void PrepareMeasurement(CurrentRangeEnum currentRange,
            MeterMeasureMethodEnum meterMeasureMethod,
            MeasureDirectionEnum measureDirection,
            ObjectTypeEnum objectType,
            byte timeDelay)
        {
            // The chosen current range is sent as both the current limit and the start current.
            byte limitI = (byte)currentRange;
            byte startI= limitI;
            byte variantNumberOne = 0x00;

            // VALVE_CLOSED_MEASURE sets 0x82 and RESISTANCE sets 0x01 in the low bits; any other
            // object type sets none.
            if(objectType == ObjectTypeEnum.VALVE_CLOSED_MEASURE)
            {
                variantNumberOne |= 0x00;
                variantNumberOne |= 0x02;
                variantNumberOne |= 0x80;
            }
            else if(objectType == ObjectTypeEnum.RESISTANCE)
            {
                variantNumberOne |= 0x01;
                variantNumberOne |= 0x00;
            }
            // Direction is shifted into bit 3 and up and the method into bit 5 and up; for
            // RESISTANCE with direction 1 and method 2 the byte is 0x01 | 0x08 | 0x40 = 0x49.
            // Direction values above 3 or method values above 7 spill into neighbouring bits.
            variantNumberOne |= (byte)((byte)measureDirection << 3);
            variantNumberOne |= (byte)((byte)meterMeasureMethod << 5);

            byte variantNumberTwo = 0xFC;
            byte reserveByteNumberOne = 0xFF;
            byte reserveByteNumberTwo = 0xFF;
            // The time delay travels in the third variant byte of the frame, after the fixed
            // second variant byte.
            SerialCommunication.PrepareMeasurement(limitI, startI,
                variantNumberOne, variantNumberTwo, timeDelay, reserveByteNumberOne, reserveByteNumberTwo); 
        }
        public void StartMeasure()
        {
            SerialCommunication.StartMeasure();
        }
        public void StopMeasure()
        {
            SerialCommunication.StopMeasure();
        }
        public void CheckStatus(out byte status1, out byte status2, out byte status3, out byte status4)
        {
            SerialCommunication.CheckStatus(out status1, out status2, out status3, out status4);
        }
        public void CheckFullStatus(out byte status1, out byte status2, out byte status3, out byte status4,
            out byte status5, out byte status6)
        {

            SerialCommunication.CheckFullStatus(out status1, out status2, out status3, out status4, out status5, out status6);
        }
        public void GetMeasuredValue(out float result_0, out float result_1, out byte type, out byte measureCondition)
        {
            SerialCommunication.GetMeasuredValue(out result_0, out result_1, out type, out measureCondition);
        }
        public void MeasureVoltage(byte sampleCount, out float resultVoltageValue, IViewWarningsAndState viewWarnings)
        {
            resultVoltageValue = float.NaN;
            SerialCommunication.MeasureVoltage(sampleCount, out resultVoltageValue);
            CheckValueShowWarnings(viewWarnings, resultVoltageValue);
        }

        public void MeasureConnectorTemperature(out float resultRightConnectorTemperature,
            out float resultLeftConnectorTemperature, IViewWarningsAndState viewWarnings)
        {
            resultRightConnectorTemperature = float.NaN;
            resultLeftConnectorTemperature = float.NaN;
            SerialCommunication.MeasureConnectorTemperature(out resultRightConnectorTemperature, out resultLeftConnectorTemperature);
            CheckValueShowWarnings(viewWarnings, resultRightConnectorTemperature, resultLeftConnectorTemperature);
        }

        public void EnterMode(MeterModeEnum meterMode)
        {
            SerialCommunication.EnterMode(meterMode);
        }

        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult deviceDiscoveryResult = new ();
            try
            {
                string deviceName = SerialCommunication.ObtainDeviceName();
                // The name string is read by position: characters 0 to 5 are the device name, 6 to
                // 11 the serial number, and 12 to 16 the version. For example, "1", "02" and "03"
                // in those places give "1.02b03".
                deviceDiscoveryResult.DeviceName = deviceName.Substring(0, 6);
                deviceDiscoveryResult.SerialNumber = deviceName.Substring(6, 6);
                deviceDiscoveryResult.SoftwareVersion = deviceName.Substring(12, 1) + "."
                    + deviceName.Substring(13, 2) + "b" + deviceName.Substring(15, 2);
                deviceDiscoveryResult.OperationResult = true;
            }
            catch (Exception e)
            {
                // A name shorter than 17 characters makes Substring throw, and that is reported
                // here as a failed result with the exception message instead of being thrown.
                deviceDiscoveryResult.OperationResult = false;
                deviceDiscoveryResult.ErrorMessage = e.Message;
            }
            return deviceDiscoveryResult;
        }

        public override string ObtainSerialNumber()
        {
            string serialNumber = string.Empty;
            try
            {
                // Characters 6 to 11 of the device name are the serial number; any failure,
                // including a short name, gives an empty string.
                serialNumber = ObtainDeviceName().Substring(6, 6);
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return serialNumber;
        }

        public override void UpdateCrc(out List<Tuple<CrcInfo, ushort>> listCrc)
        {
            listCrc = new List<Tuple<CrcInfo, ushort>>();
            // Every range is read before any CRC is computed, so the second loop works on the map
            // after all reads have finished.
            foreach (CrcInfo item in CrcInfo)
            {
                // Ranges are inclusive, so a range from 0x10 to 0x1F is 16 bytes long.
                ReadEeprom(item.StartAddress, (ushort)(item.EndAddress - item.StartAddress + 1));
            }
            foreach (CrcInfo item in CrcInfo)
            {
                ushort crc = StandardCrcHelper.ComputeCrc((byte[])this.EepromMap, item.StartAddress,
                    (ushort)(item.EndAddress - item.StartAddress + 1));
                WriteUInt16(item.Address, crc);
                listCrc.Add(new Tuple<CrcInfo, ushort>(item, crc));
            }
        }

        /// <summary>
        /// Тестирует текущее подключение
        /// </summary>
        /// <returns></returns>
        public override ControllerTestResult TestOpenedController()
        {
            ControllerTestResult controllerTestResult = new ControllerTestResult();
            try
            {
                string deviceName = Device.Name;
                deviceName = deviceName.Replace("-", string.Empty);
                string controllerName = SerialCommunication.ObtainDeviceName();
                if (controllerName.Length > 0)
                {
                    string controllerNameContaining = controllerName;
                    controllerNameContaining = controllerNameContaining.Replace("-", string.Empty);
                    // Hyphens are removed from both names first, so a device named "MMR-650" is
                    // matched as "MMR650" and needs "AFE10A" somewhere in the controller name.
                    switch (deviceName)
                    {
                        case "MMR640":
                            if (controllerNameContaining.Contains("AFE640"))
                            {
                                controllerTestResult.TestMessage = $"{Telbetor.Devices.Properties.Resources.M_ConnectionSetWith} {controllerName}";
                                controllerTestResult.TestResult = true;
                                break;
                            };
                            break;
                        case "MMR650":
                            if (controllerNameContaining.Contains("AFE10A"))
                            {
                                controllerTestResult.TestMessage = $"{Telbetor.Devices.Properties.Resources.M_ConnectionSetWith} {controllerName}";
                                controllerTestResult.TestResult = true;
                                break;
                            };
                            break;
                        case "MMR6500":
                            if (controllerNameContaining.Contains("AFE100"))
                            {
                                controllerTestResult.TestMessage = $"{Telbetor.Devices.Properties.Resources.M_ConnectionSetWith} {controllerName}";
                                controllerTestResult.TestResult = true;
                                break;
                            }; break;
                        case "MMR6700":
                            if (controllerNameContaining.Contains("AFE200"))
                            {
                                controllerTestResult.TestMessage = $"{Telbetor.Devices.Properties.Resources.M_ConnectionSetWith} {controllerName}";
                                controllerTestResult.TestResult = true;
                                break;
                            };
                            break;
                        // Any device name not listed passes only if the controller name contains
                        // the device name itself; an empty controller name skips all checks and
                        // leaves the result unset.
                        default:
                            if (controllerNameContaining.Contains(deviceName))
                            {
                                controllerTestResult.TestMessage = $"{Telbetor.Devices.Properties.Resources.M_ConnectionSetWith} {controllerName}";
                                controllerTestResult.TestResult = true;
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                controllerTestResult.TestMessage = e.Message;
                controllerTestResult.TestResult = false;
            }
            // The port is recorded as busy or free for this device on every path, including after
            // an exception.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, controllerTestResult.TestResult);
            return controllerTestResult;
        }
        private byte ConvertToBcd(byte value)
        {
            // The tens digit goes in the high nibble and the units digit in the low one, so 47
            // becomes 0x47; hundreds are dropped, so 123 becomes 0x23.
            return (byte)((((value / 10) % 10) << 4) + value % 10);
        }

        private void CheckValueShowWarnings(IViewWarningsAndState viewWarnings, params float[] values)
        {
            foreach (var value in values)
            {
                // The first NaN found stops the check; later values are not examined.
                if (float.IsNaN(value))
                {
                    string stateString = string.Empty;
                    viewWarnings.ViewWarningAndStatus(out stateString);
                    Exception e = new ValueIncorrectException(Device, Telbetor.Properties.Resources.E_IncorrectValue + ": " + value.ToString());
                    // When the meter reports warning text it is attached to the exception's Data
                    // under StatusInfo.M_MeterWarnings; otherwise the exception carries only its
                    // message.
                    if (String.IsNullOrEmpty(stateString))
                    {
                        throw e;
                    }
                    else
                    {
                        e.Data.Add(StatusInfo.M_MeterWarnings, stateString);
                        throw e;
                    }
                }
            }
        }
    }
}
