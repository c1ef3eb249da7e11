/*
 * Drives one measuring-device family over a serial link: it configures the port, identifies the
 * device from its name string, writes serial number and timestamps into EEPROM, and runs
 * electrical safety measurements and RCD tests by sending frames through SerialCommunication. Most
 * measurements go through StartManualMeasurment, which turns an input container into a type code,
 * time, variant and reserve and waits for the device to report ready. The generic ManualMeasurment
 * then polls status and collects result arrays into a typed result. Between those two calls, a
 * keep-alive mode can be enabled. Callers poll CheckIfReloadStatus, claim the link with
 * TryBlockForEventCommunication and call TryReloadStatusEvent, which releases it. Every successful
 * CheckStatus and every reload attempt update the shared timestamp that spaces these keep-alives
 * 500 ms apart.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Threading;

using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;

using PatEnums = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815
{
    /// <summary>
    /// Klasa kontrolera AFE815
    /// </summary>
    /// <typeparam name="TSerialPortCommunication">PAT815 SerialPortCommunication</typeparam>
    /// <typeparam name="TFrameBuilder">PAT815 FrameBuilder</typeparam>
    [SuppressMessage("Naming", "CC0063:The name of the '", Justification = "Nie można zmienić nazwy, ponieważ nazwa musi się zgadzać z EmfTo.pdf.")]
    public abstract class PAT815SerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>, IPatMeasurmentResult
        where TSerialPortCommunication : PAT815SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : PAT815FrameBuilder, new()
    {
        /// <summary>
        /// Minimalny czas pomiędzy kolejnymi wysyłaniami ramki sterującej - jeżeli odstęp będzie mniejszy, to nie trzeba wysyłać ramki.
        /// </summary>
        private readonly TimeSpan ReloadStatusInterval = new TimeSpan(0, 0, 0, 0, 500);

        /// <summary>
        /// Czas ostatniego wysłania ramki reload status
        /// </summary>
        private DateTime DateTimeOfLastReloadStatus = DateTime.MinValue;

        /// <summary>
        /// Inicializuje nowa instancja klasy <see cref="PAT815SerialController{TSerialPortCommunication, TFrameBuilder}"/>
        /// </summary>
        public PAT815SerialController()
            : base()
        {
            // Keep-alive starts disabled; only StartManualMeasurment turns it on, for power,
            // touch-current and insulation inputs.
            this.ReloadStatusEnable = false;
        }

        /// <summary>
        /// Both battery coefficients are reported as empty strings for this device.
        /// </summary>
        public override string CoeffABattery => string.Empty;

        public override string CoeffBBattery => string.Empty;

        /// <summary>
        /// Gets or sets flaga pozwalająca na automatyczne przypominanie AFE o nieustającej komunikacji.
        /// </summary>
        private bool ReloadStatusEnable { get; set; }

        /// <summary>
        /// The connection passes only when the name read from the device is non-empty and, once
        /// hyphens are removed, contains the model tag in the literal. If the name does not match
        /// and nothing throws, TestResult and TestMessage keep whatever defaults
        /// ControllerTestResult gives them. Any exception is caught, and its message becomes the
        /// test message with a false result.
        /// </summary>
        public override ControllerTestResult TestOpenedController()
        {
            ControllerTestResult result = new ControllerTestResult();

            try
            {
                string name = this.SerialCommunication.ObtainDeviceName();

                // Removing hyphens lets a hyphenated form of the tag match as well as the plain
                // form.
                if ((name.Length > 0) && name.Replace("-", string.Empty).Contains("AFE815"))
                {
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, name);
                    result.TestResult = true;
                }
            }
            catch (Exception ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }

            // Runs on every path, success or failure, so the port's busy state always reflects the
            // outcome of this test.
            this.SerialPort.SetBusyPortName(this.Device.Name, this.SerialPort.PortName, result.TestResult);
            return result;
        }

        public override double GetSupplyVoltageBit()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns false only when the current port properties cannot be imported. A failure to
        /// apply the new settings is reported by throwing InvalidPortSettingsException instead. The
        /// settings are edited on copies of the control block, timeouts and delays, and only take
        /// effect through the Set calls below.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!this.SerialPort.ImportPortProperties())
            {
                return false;
            }

            DeviceControlBlock dcb = this.SerialPort.DeviceControlBlock;
            CommunicationTimeouts timeouts = this.SerialPort.Timeouts;
            CommunicationDelays delays = this.SerialPort.Delays;

            // Frame format is 115200 baud, 8 data bits, even parity, one stop bit, with RTS held
            // enabled, DTR disabled and no hardware or XON/XOFF flow control.
            dcb.BaudRate = Telbetor.IO.SerialCommunication.Advanced.Baudrate.Bauds115200;
            dcb.Parity = Telbetor.IO.SerialCommunication.Advanced.Parity.Even;
            dcb.StopBits = Telbetor.IO.SerialCommunication.Advanced.StopBits.One;
            dcb.RtsControl = Telbetor.IO.SerialCommunication.Advanced.RtsControl.Enable;
            dcb.DtrControl = Telbetor.IO.SerialCommunication.Advanced.DtrControl.Disable;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 0xC8;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;
            // Reads get a flat 15000 ms total timeout with no per-byte part, writes a flat 100 ms,
            // and each write is preceded by a 300 ms delay.
            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = 15000;
            timeouts.ReadTotalTimeoutMultiplier = 0;
            timeouts.WriteTotalTimeoutConstant = 100;
            timeouts.WriteTotalTimeoutMultiplier = 0;
            delays.DelayMsBeforeSerialPortWrite = 300;
            // The control block and timeouts are set and all buffers purged before
            // SetPortProperties pushes everything to the port. Applying properties first would use
            // the old settings.
            this.SerialPort.SetDeviceControlBlock(dcb);
            this.SerialPort.SetTimeouts(timeouts, this.SerialPort.Delays);
            this.SerialPort.Purge(true, true, true, true);

            if (!this.SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        /// <summary>
        /// Returns characters 6 to 11 of the device name. Any failure, including a name shorter
        /// than 12 characters, returns an empty string instead of throwing.
        /// </summary>
        public override string ObtainSerialNumber()
        {
            string serialNumber = string.Empty;

            try
            {
                serialNumber = this.ObtainDeviceName().Substring(6, 6);
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return serialNumber;
        }

        /// <summary>
        /// Pozyskuje numer wersji PCB z urządzenia
        /// </summary>
        /// <returns>Numer wersji PCB</returns>
        public virtual byte ObtainVersionPCB()
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            BinaryReader binaryReader = new BinaryReader(memoryStream);

            byte pcbVersion = 0xFF;

            // Characters 19 to 22 of the device name are parsed as a number. Text that is not a
            // number maps to 0x65, 1318 maps to 0x65, 1510 maps to 0x66, and any other number maps
            // to 0xFF. A name shorter than 23 characters throws from Substring, because nothing
            // here catches it.
            if (!int.TryParse(this.ObtainDeviceName().Substring(19, 4), out var userCode))
            {
                pcbVersion = 0x65;
            }
            else
            {
                switch (userCode)
                {
                    case 1318:
                        pcbVersion = 0x65;
                        break;
                    case 1510:
                        pcbVersion = 0x66;
                        break;
                    default:
                        pcbVersion = 0xFF;
                        break;
                }
            }

            return pcbVersion;
        }

        /// <summary>
        /// Splits the fixed-layout device name into fields. Characters 0 to 5 are the name, 6 to 11
        /// the serial number, and 12 to 16 the software version. A name too short for any Substring
        /// lands in the catch and gives OperationResult false with the exception message.
        /// </summary>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult deviceDiscoveryResult = new DeviceDiscoveryResult();

            try
            {
                var deviceName = this.SerialCommunication.ObtainDeviceName();

                // nazwa urządzenia w czytelniejszej postaci
                deviceDiscoveryResult.DeviceName = deviceName.Substring(0, 6);
                deviceDiscoveryResult.SerialNumber = deviceName.Substring(6, 6);
                // For example, characters "1", "02" and "03" at positions 12, 13–14 and 15–16 give
                // the version "1.02b03".
                deviceDiscoveryResult.SoftwareVersion = deviceName.Substring(12, 1) + "." + deviceName.Substring(13, 2) + "b" + deviceName.Substring(15, 2);

                deviceDiscoveryResult.OperationResult = true;
            }
            catch (Exception ex)
            {
                deviceDiscoveryResult.OperationResult = false;
                deviceDiscoveryResult.ErrorMessage = ex.Message;
            }

            return deviceDiscoveryResult;
        }

        public void Measure(out float valueFirst, out float valueSecond, byte NumberOfAverage, byte NumberOfPeriods)
        {
            valueFirst = valueSecond = float.NaN;

            this.SerialCommunication.Measure(out valueFirst, out valueSecond, NumberOfAverage, NumberOfPeriods);
        }

        public void EnterMode(Enums.MeterModeEnum meterMode)
        {
            this.SerialCommunication.EnterMode(meterMode);
        }

        /// <summary>
        /// Translates a calibrated-value code from the older enum to this device's enum one case at
        /// a time, with several names changing. Any value without a case here throws
        /// NotImplementedException.
        /// </summary>
        public Enums.CalibratedValue DecodeCalibratedValueToPat815(PAT805.Enums.CalibratedValue calibratedValue)
        {
            switch (calibratedValue)
            {
                case PAT805.Enums.CalibratedValue.I_D:
                    return PAT815.Enums.CalibratedValue.I_Delta;
                case PAT805.Enums.CalibratedValue.I_I10A:
                    return PAT815.Enums.CalibratedValue.I_10A;
                case PAT805.Enums.CalibratedValue.I_I16A:
                    return PAT815.Enums.CalibratedValue.I_16A;
                case PAT805.Enums.CalibratedValue.I_I200mA:
                    return PAT815.Enums.CalibratedValue.I_200mA;
                case PAT805.Enums.CalibratedValue.I_I25A:
                    return PAT815.Enums.CalibratedValue.I_25A;
                case PAT805.Enums.CalibratedValue.I_ISO:
                    return PAT815.Enums.CalibratedValue.I_ISO;
                case PAT805.Enums.CalibratedValue.I_PE:
                    return PAT815.Enums.CalibratedValue.I_PE;
                case PAT805.Enums.CalibratedValue.I_SUB:
                    return PAT815.Enums.CalibratedValue.I_SUB;
                case PAT805.Enums.CalibratedValue.I_T:
                    return PAT815.Enums.CalibratedValue.I_T;
                case PAT805.Enums.CalibratedValue.U_I1_I2:
                    return PAT815.Enums.CalibratedValue.U_G2I_G1I;
                case PAT805.Enums.CalibratedValue.U_I1_PE_IEC:
                    return PAT815.Enums.CalibratedValue.U_PE_IEC_PE_PIG;
                case PAT805.Enums.CalibratedValue.U_ISO:
                    return PAT815.Enums.CalibratedValue.U_ISO;
                case PAT805.Enums.CalibratedValue.U_L_N_IEC:
                    return PAT815.Enums.CalibratedValue.U_L_IEC_N_IEC;
                case PAT805.Enums.CalibratedValue.U_LN:
                    return PAT815.Enums.CalibratedValue.U_LN;
                case PAT805.Enums.CalibratedValue.U_LNPIG:
                    return PAT815.Enums.CalibratedValue.U_LNPIG;
                case PAT805.Enums.CalibratedValue.U_LPE:
                    return PAT815.Enums.CalibratedValue.U_LPE;
                case PAT805.Enums.CalibratedValue.U_LPEPIG:
                    return PAT815.Enums.CalibratedValue.U_LPEPIG;
                case PAT805.Enums.CalibratedValue.U_NPE:
                    return PAT815.Enums.CalibratedValue.U_NPE;
                case PAT805.Enums.CalibratedValue.U_NPEPIG:
                    return PAT815.Enums.CalibratedValue.U_NPEPIG;
                case PAT805.Enums.CalibratedValue.U_U1_U2:
                    return PAT815.Enums.CalibratedValue.U_G2U_G1U;
                case PAT805.Enums.CalibratedValue.U_U2_PEPIG:
                    return Enums.CalibratedValue.U_G2U_PE_PIG;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Rewrites the first 128-byte EEPROM block: a 6-character serial number, six fixed bytes,
        /// the production time (only if still blank) and the CTL time, then writes the block back
        /// with a CRC. The timestamp comes from the local clock and is captured once, so production
        /// and CTL times are identical when both are written. A serial number shorter than 6
        /// characters throws IndexOutOfRangeException after the read but before anything is written
        /// to the device.
        /// </summary>
        public override void SetSerialNumber(string serialNumber)
        {
            DateTime dateTimeNow = DateTime.Now;
            // Each field is packed as two BCD digits. For example, minute 42 becomes 0x42, and a
            // year 25 years past 2000 becomes 0x25.
            byte year = this.ConvertToBcd((byte)(dateTimeNow.Year - 2000));
            byte month = this.ConvertToBcd((byte)dateTimeNow.Month);
            byte day = this.ConvertToBcd((byte)dateTimeNow.Day);
            byte hour = this.ConvertToBcd((byte)dateTimeNow.Hour);
            byte minute = this.ConvertToBcd((byte)dateTimeNow.Minute);
            byte second = this.ConvertToBcd((byte)dateTimeNow.Second);

            // pozyskanie bloku serial number i calibration stamp
            var calibrationStampAndSerialNumber = this.SerialCommunication.ReadEeprom(0, 128);

            // zastąpienie pierwszych 6 bajtów nowym numerem seryjnym, zapisanie aktualnej daty i godziny (w BCD)
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            BinaryReader reader = new BinaryReader(stream);
            // The block read from EEPROM is copied in first and the position rewound, so bytes not
            // overwritten below keep their stored values.
            writer.Write(calibrationStampAndSerialNumber);
            stream.Position = 0;

            // Each character is cast to a byte, so only the low 8 bits of every char are stored.
            writer.Write((byte)serialNumber[0]);    // write serial number
            writer.Write((byte)serialNumber[1]);
            writer.Write((byte)serialNumber[2]);
            writer.Write((byte)serialNumber[3]);
            writer.Write((byte)serialNumber[4]);
            writer.Write((byte)serialNumber[5]);

            // Positions 6 to 11 always receive these six constant bytes, whatever was stored there
            // before.
            writer.Write((byte)1);
            writer.Write((byte)3);
            writer.Write((byte)1);
            writer.Write((byte)8);
            writer.Write((byte)0);
            writer.Write((byte)0);

            // czy czas produkcji nie został jeszcze zapisany w urządzeniu
            if (reader.ReadByte() == 0xFF)
            {
                // cofnięcie do pozycji 12, czyli na czas produkcji
                stream.Position -= 1;

                // zapis czasu produkcji
                writer.Write(year);     // write ctime (YY-MM-DD)
                writer.Write(month);
                writer.Write(day);
                writer.Write(hour);     // write time (HR-MN-S)   
                writer.Write(minute);
                writer.Write(second);
            }
            else
            {
                // ReadByte already advanced to position 13, so adding 5 lands on position 18. The
                // stored production time in bytes 12 to 17 is left untouched.
                stream.Position += 5;   // przejście na czas CTL
            }

            // zapis czasu CTL
            writer.Write(year);         // write ctime (YY-MM-DD)
            writer.Write(month);
            writer.Write(day);
            writer.Write(hour);         // write time (HR-MN-S)   
            writer.Write(minute);
            writer.Write(second);

            // odczyt całego bloku (128 bajtów) jako dane do zapisu, z dopisaniem CRC
            stream.Position = 0;
            // After the rewrite the layout is: serial at 0–5, constants at 6–11, production time
            // at 12–17 and CTL time at 18–23, with the rest as read from EEPROM.
            byte[] serialNumberAndCalibrationStamp = reader.ReadBytes(128);
            // The CRC is applied to the 128-byte array in place, before it is written back to
            // address 0.
            StandardCrcHelper.AppendCrc(serialNumberAndCalibrationStamp);
            this.SerialCommunication.WriteEeprom(0, serialNumberAndCalibrationStamp, 128);

            // After the EEPROM write, the device is switched to user mode and then back to
            // calibration mode, always in this order.
            this.EnterMode(Enums.MeterModeEnum.UserMode);
            this.EnterMode(Enums.MeterModeEnum.CalibrationMode);
        }

        public void SetAddressMac(MacAddressInterfaceEnum interfaceType, string macAddress)
        {
            this.SerialCommunication.SetAddressMac(interfaceType, macAddress);
        }

        public void SetCloseTransmitionUi()
        {
            this.SerialCommunication.SetCloseTransmitionUi();
        }

        /// <summary>
        /// Takes a full year and subtracts 2000 before BCD packing, so only years 2000 to 2099 keep
        /// their last two digits. For example, an offset of 105 loses its hundreds digit and is
        /// sent as 0x05.
        /// </summary>
        public void SetRtc(int year, byte month, byte day, byte hour, byte minute, byte second)
        {
            this.SerialCommunication.SetRtc(
                this.ConvertToBcd((byte)(year - 2000)),
                this.ConvertToBcd(month),
                this.ConvertToBcd(day),
                this.ConvertToBcd(hour),
                this.ConvertToBcd(minute),
                this.ConvertToBcd(second));
        }

        /// <summary>
        /// Uses the same 2000-based year offset and BCD packing as SetRtc, taking every field from
        /// the given DateTime instead of separate arguments.
        /// </summary>
        public void SetCheckingTime(DateTime dateTime)
        {
            int year = dateTime.Year;
            byte month = (byte)dateTime.Month;
            byte day = (byte)dateTime.Day;
            byte hour = (byte)dateTime.Hour;
            byte minute = (byte)dateTime.Minute;
            byte second = (byte)dateTime.Second;

            this.SerialCommunication.SetCheckingTime(
                this.ConvertToBcd((byte)(year - 2000)),
                this.ConvertToBcd(month),
                this.ConvertToBcd(day),
                this.ConvertToBcd(hour),
                this.ConvertToBcd(minute),
                this.ConvertToBcd(second));
        }

        public void SetMeasureChannel(byte range, byte calibratedValue)
        {
            this.SerialCommunication.SetMeasureChannel(range, calibratedValue);
        }

        public void SetHVGenerator(HVUISO Voltage)
        {
            this.SerialCommunication.SetHVGenerator(Voltage);
        }

        /// <summary>
        /// The calibration-current-out voltage is sent as the code 255. Every other voltage is sent
        /// as its numeric enum value divided by 100 and truncated to a byte, so an enum value of
        /// 1500 is sent as 15.
        /// </summary>
        public void SetFlashHvGenerator(Enums.FlashVoltages voltage, Enums.FlashPwmValues pwm)
        {
            byte voltageCode;
            if (voltage == Enums.FlashVoltages.calibrationCurrentOut)
            {
                voltageCode = 255;
            }
            else
            {
                voltageCode = (byte)((ushort)voltage / 100);
            }

            this.SerialCommunication.SetFlashHvGenerator(voltageCode, (byte)pwm);
        }

        public void SettingMeasurement(byte measureType, byte time, ushort variant, uint reserve)
        {
            this.SerialCommunication.SettingMeasurement(measureType, time, variant, reserve);
        }

        public void SetRelay(byte CalibratedValue)
        {
            this.SerialCommunication.SetRelay(CalibratedValue);
        }

        public void SetOneRelay(Enums.RelaysEnum relay)
        {
            this.SerialCommunication.SetOneRelay(relay);
        }

        /// <summary>
        /// Sends one SetOneRelay frame per relay, in the collection's enumeration order. An empty
        /// collection sends nothing, and a null collection throws NullReferenceException from the
        /// foreach.
        /// </summary>
        public void SetRelaysCollection(Collection<Enums.RelaysEnum> relaysCollection)
        {
            foreach (Enums.RelaysEnum relay in relaysCollection)
            {
                this.SetOneRelay(relay);
            }
        }

        public void SetOneTestRelay(byte relayNumber)
        {
            this.SerialCommunication.SetOneTestRelay(relayNumber);
        }

        public void SetOff(byte calibratedValue)
        {
            this.SerialCommunication.SetOff(calibratedValue);
        }

        /// <summary>
        /// Delegates to SetOff with the value 255 instead of a single calibrated value.
        /// </summary>
        public void SetOffAllRelay()
        {
            this.SetOff(255);
        }

        /// <summary>
        /// Claims the serial link for a keep-alive exchange. It returns false without changing
        /// anything when CommunicationBlock is already set, and otherwise sets the flag and returns
        /// true. TryReloadStatusEvent is the call that clears it again.
        /// </summary>
        public bool TryBlockForEventCommunication()
        {
            if (this.SerialCommunication.CommunicationBlock)
            {
                return false;
            }
            else
            {
                this.SerialCommunication.CommunicationBlock = true;
                return true;
            }
        }

        /// <summary>
        /// Sends one reload-status frame and reports success as true, or any exception as false.
        /// </summary>
        public bool TryReloadStatusEvent()
        {
            try
            {
                this.SerialCommunication.ReloadStatus();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // The timestamp and the block release run even when the reload throws. A failed
                // attempt therefore still waits the full 500 ms interval before
                // CheckIfReloadStatus asks for another, and the link is never left blocked.
                this.DateTimeOfLastReloadStatus = DateTime.Now;
                this.SerialCommunication.CommunicationBlock = false;
            }

            return true;
        }

        /// <summary>
        /// włączenie automatycznego przypominania AFE o nieustającej komunikacji
        /// </summary>
        public void StartReloadStatus()
        {
            this.ReloadStatusEnable = true;
        }

        /// <summary>
        /// wyłączenie automatycznego przypominania AFE o nieustającej komunikacjir
        /// </summary>
        public void StopReloadStatus()
        {
            this.ReloadStatusEnable = false;
        }

        /// <summary>
        /// True only while keep-alive is enabled and more than 500 ms have passed since the last
        /// reload or successful status read. Because CheckStatus also refreshes the timestamp,
        /// ongoing status polling postpones reloads.
        /// </summary>
        public bool CheckIfReloadStatus()
        {
            return this.ReloadStatusEnable && (DateTime.Now - this.DateTimeOfLastReloadStatus) > this.ReloadStatusInterval;
        }

        public void SetGenerate(Enums.RcdCvType rcdCVType)
        {
            this.SerialCommunication.SetGenerate(rcdCVType);
        }

        public float GetResultGenerate()
        {
            return this.SerialCommunication.GetResultGenerate();
        }

        /// <summary>
        /// Runs a socket-method RCD test current: it first measures Re, then checks the device
        /// state, sends the generate command with the measured resistance, waits for the device to
        /// become ready, and starts the measurement. The method returns about 5 s after the start
        /// command. The resistance output is NaN until MeasureRe overwrites it.
        /// </summary>
        public void GenerateTestRcdCurrent(PatEnums.CurrentRcd current, PatEnums.MultiplierCurrentRcd multiplier, out float resistance, bool generateTestRcd)
        {
            resistance = float.NaN;
            // Re is measured with the same current and multiplier as the test, and that result is
            // what the generate command receives below.
            this.MeasureRe(current, multiplier, ref resistance);

            Thread.Sleep(500);
            StatusResult rcdStatus = this.CheckStatus();
            // A critical error aborts only when the device is not in RCD supply mode. While it is
            // in that mode, a set critical error is ignored here.
            if ((rcdStatus.MeasureType != Enums.MeasureTypeEnum.RcdSupply) && (rcdStatus.CriticalError != Enums.CriticalErrorMeasureEnum.NoError))
            {
                throw new Exception("Error [" + (int)rcdStatus.CriticalError + "]: " + System.Enum.GetName(typeof(Enums.CriticalErrorMeasureEnum), rcdStatus.CriticalError));
            }

            // The monitoring state must be one of the two valid L-N start states, straight or
            // crossed. This is enforced only when MeasureType is 0.
            if ((rcdStatus.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_STRAIGHT) && (rcdStatus.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_CROSS) && (rcdStatus.MeasureType == 0))
            {
                throw new Exception("Error [" + (int)rcdStatus.Status2Monitoring + "]: " + System.Enum.GetName(typeof(Enums.Status2MonitoringEnum), rcdStatus.Status2Monitoring));
            }

            Thread.Sleep(500);

            // The test-current command is sent with the generate flag fixed to true.
            this.SerialCommunication.GenerateTestRcdCurrent(current, multiplier, resistance, true);

            DateTime dateTimeStart = DateTime.Now;
            // Polls status every 500 ms until FUNC_READY. The 20 s limit is checked before each
            // status read and throws MeasurmentNotStartedException. An init error is fatal only
            // when the check-object result read back is not NoError; otherwise the loop keeps
            // polling.
            do
            {
                Thread.Sleep(500);

                if ((DateTime.Now - dateTimeStart) > new TimeSpan(0, 0, 0, 20, 0))
                {
                    throw new MeasurmentNotStartedException();
                }

                rcdStatus = this.CheckStatus();

                if (rcdStatus.Status2Functions == Enums.Status2FunctionEnum.FUNC_INIT_ERROR)
                {
                    Thread.Sleep(500);
                    this.SerialCommunication.GetMeasureResult(out var result);

                    if (result != Enums.RcdCheckObjectErrorEnum.NoError)
                    {
                        throw new Exception("Error [" + (int)result + "]: " + System.Enum.GetName(typeof(Enums.RcdCheckObjectErrorEnum), result));
                    }
                }
            }
            while (rcdStatus.Status2Functions != Enums.Status2FunctionEnum.FUNC_READY);

            // Waits 1 s before the start command, then 5 s after it before returning, and never
            // sends a stop command.
            Thread.Sleep(1000);
            this.SerialCommunication.StartMeasure();
            Thread.Sleep(5000);
        }

        /// <summary>
        /// Same flow as GenerateTestRcdCurrent for the IEC method, except that no Re measurement is
        /// made: the caller's resistance is sent unchanged. After the start command and a 5 s wait,
        /// the measurement is stopped.
        /// </summary>
        public void GenerateTestRcdIecCurrent(PatEnums.CurrentRcd current, PatEnums.MultiplierCurrentRcd multiplier, ref float resistance, bool generateTestRcd)
        {
            Thread.Sleep(500);
            StatusResult rcdStatus = this.CheckStatus();
            if ((rcdStatus.MeasureType != Enums.MeasureTypeEnum.RcdSupply) && (rcdStatus.CriticalError != Enums.CriticalErrorMeasureEnum.NoError))
            {
                throw new Exception("Error [" + (int)rcdStatus.CriticalError + "]: " + System.Enum.GetName(typeof(Enums.CriticalErrorMeasureEnum), rcdStatus.CriticalError));
            }

            if ((rcdStatus.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_STRAIGHT) && (rcdStatus.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_CROSS) && (rcdStatus.MeasureType == 0))
            {
                throw new Exception("Error [" + (int)rcdStatus.Status2Monitoring + "]: " + System.Enum.GetName(typeof(Enums.Status2MonitoringEnum), rcdStatus.Status2Monitoring));
            }

            this.SerialCommunication.GenerateTestRcdIecCurrent(current, multiplier, resistance, true);

            DateTime dateTimeStart = DateTime.Now;
            do
            {
                Thread.Sleep(500);

                if ((DateTime.Now - dateTimeStart) > new TimeSpan(0, 0, 0, 20, 0))
                {
                    throw new MeasurmentNotStartedException();
                }

                rcdStatus = this.CheckStatus();
                if (rcdStatus.Status2Functions == Enums.Status2FunctionEnum.FUNC_INIT_ERROR)
                {
                    Thread.Sleep(500);
                    this.SerialCommunication.GetMeasureResult(out var measure);

                    if (measure != Enums.RcdCheckObjectErrorEnum.NoError)
                    {
                        throw new Exception("Błąd [" + (int)measure + "]: " + System.Enum.GetName(typeof(Enums.RcdCheckObjectErrorEnum), measure));
                    }
                }
            }
            while (rcdStatus.Status2Functions != Enums.Status2FunctionEnum.FUNC_READY);

            this.SerialCommunication.StartMeasure();
            Thread.Sleep(5000);
            // Unlike the socket variant, this stops the test current before returning.
            this.SerialCommunication.StopMeasure();
        }

        public float[] GetMeasureResult()
        {
            return this.SerialCommunication.GetMeasureResult();
        }

        public void StartMeasure()
        {
            this.SerialCommunication.StartMeasure();
        }

        /// <summary>
        /// Also disables keep-alive, so a stopped measurement no longer triggers reload requests.
        /// MeasureStop sends the same frame without touching that flag.
        /// </summary>
        public void StopMeasure()
        {
            this.ReloadStatusEnable = false;
            this.SerialCommunication.StopMeasure();
        }

        /// <summary>
        /// Measures trip current Ia and trip time ta. It measures Re first, checks state, sends an
        /// Iatai RCD command with the measured resistance, waits for ready within 20 s, starts the
        /// measurement and reads Ia and ta. All three outputs are NaN until they are overwritten.
        /// </summary>
        public void MeasureRcdTa(PatEnums.CurrentRcd current, PatEnums.MultiplierCurrentRcd multiplier, ref float resistance, out float timeTa, out float Ia)
        {
            Ia = resistance = float.NaN;

            resistance = float.NaN;
            timeTa = float.NaN;

            // A 100 mA test measures Re with the 30 mA setting instead. Every other current uses
            // its own setting.
            if (current != PatEnums.CurrentRcd.Value100mA)
            {
                this.MeasureRe(current, multiplier, ref resistance);
            }
            else
            {
                this.MeasureRe(PatEnums.CurrentRcd.Value30mA, multiplier, ref resistance);
            }

            StatusResult rcdStatus = this.CheckStatus();
            if ((rcdStatus.MeasureType != Enums.MeasureTypeEnum.RcdSupply) && (rcdStatus.CriticalError != Enums.CriticalErrorMeasureEnum.NoError))
            {
                throw new Exception("Błąd [" + (int)rcdStatus.CriticalError + "]: " + System.Enum.GetName(typeof(Enums.CriticalErrorMeasureEnum), rcdStatus.CriticalError));
            }

            if ((rcdStatus.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_STRAIGHT) && (rcdStatus.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_CROSS) && (rcdStatus.MeasureType == 0))
            {
                throw new Exception("Błąd [" + (int)rcdStatus.Status2Monitoring + "]: " + System.Enum.GetName(typeof(Enums.Status2MonitoringEnum), rcdStatus.Status2Monitoring));
            }

            // gotowość do pomiaru
            Thread.Sleep(500);

            // The resistance passed here is the Re result just measured, not the value the caller
            // supplied.
            this.SerialCommunication.MeasureRcd(Enums.RcdMeasureTypeEnum.Iatai, current, multiplier, resistance);

            DateTime dateTimeStart = DateTime.Now;
            do
            {
                // Here the 20 s limit is checked before the 500 ms sleep, unlike the loops in the
                // generate methods.
                if ((DateTime.Now - dateTimeStart) > new TimeSpan(0, 0, 0, 20, 0))
                {
                    throw new Exception("Brak możliwości wywołania pomiaru");
                }

                Thread.Sleep(500);

                rcdStatus = this.CheckStatus();

                if (rcdStatus.Status2Functions == Enums.Status2FunctionEnum.FUNC_INIT_ERROR)
                {
                    Thread.Sleep(500);
                    this.SerialCommunication.GetMeasureResult(out var result);

                    if (result != Enums.RcdCheckObjectErrorEnum.NoError)
                    {
                        throw new Exception("Błąd [" + (int)result + "]: " + System.Enum.GetName(typeof(Enums.RcdCheckObjectErrorEnum), result));
                    }
                }
            }
            while (rcdStatus.Status2Functions != Enums.Status2FunctionEnum.FUNC_READY);

            Thread.Sleep(500);

            // Ia and ta are read right after the start command, with no wait in between.
            this.SerialCommunication.StartMeasure();
            this.SerialCommunication.GetMeasureIaTa(out Ia, out timeTa);
        }

        /// <summary>
        /// pomiar Ia i ta testu RCD dla normy IEC
        /// </summary>
        /// <param name="current">Current</param>
        /// <param name="multiplier">Multiplier</param>
        /// <param name="resistance">in kOhm</param>
        public void MeasureRcdIecTa(PatEnums.CurrentRcd current, PatEnums.MultiplierCurrentRcd multiplier, ref float resistance, out float timeTa, out float Ia)
        {
            Ia = float.NaN;
            timeTa = float.NaN;

            // IEC variant of MeasureRcdTa. No Re is measured, so the caller's resistance (in kOhm)
            // goes straight into the command, and that ref value is never modified.
            StatusResult rcdStatus = this.CheckStatus();
            if ((rcdStatus.MeasureType != Enums.MeasureTypeEnum.RcdSupply) && (rcdStatus.CriticalError != Enums.CriticalErrorMeasureEnum.NoError))
            {
                throw new Exception("Błąd [" + (int)rcdStatus.CriticalError + "]: " + System.Enum.GetName(typeof(Enums.CriticalErrorMeasureEnum), rcdStatus.CriticalError));
            }

            if ((rcdStatus.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_STRAIGHT) && (rcdStatus.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_CROSS) && (rcdStatus.MeasureType == 0))
            {
                throw new Exception("Błąd [" + (int)rcdStatus.Status2Monitoring + "]: " + System.Enum.GetName(typeof(Enums.Status2MonitoringEnum), rcdStatus.Status2Monitoring));
            }

            Thread.Sleep(500);

            // Uses the IEC command with the same Iatai measure type as the socket version.
            this.SerialCommunication.MeasureRcdIec(Enums.RcdMeasureTypeEnum.Iatai, current, multiplier, resistance);

            DateTime dateTimeStart = DateTime.Now;
            do
            {
                if ((DateTime.Now - dateTimeStart) > new TimeSpan(0, 0, 0, 20, 0))
                {
                    throw new Exception("Brak możliwości wywołania pomiaru");
                }

                Thread.Sleep(500);

                rcdStatus = this.CheckStatus();

                if (rcdStatus.Status2Functions == Enums.Status2FunctionEnum.FUNC_INIT_ERROR)
                {
                    Thread.Sleep(500);
                    this.SerialCommunication.GetMeasureResult(out var result);

                    if (result != Enums.RcdCheckObjectErrorEnum.NoError)
                    {
                        throw new Exception("Błąd [" + (int)result + "]: " + System.Enum.GetName(typeof(Enums.RcdCheckObjectErrorEnum), result));
                    }
                }
            }
            while (rcdStatus.Status2Functions != Enums.Status2FunctionEnum.FUNC_READY);

            // gotowość do pomiaru
            Thread.Sleep(500);

            this.SerialCommunication.StartMeasure();
            this.SerialCommunication.GetMeasureIaTa(out Ia, out timeTa);
        }

        /// <summary>
        /// Sends only the stop frame and leaves the keep-alive flag as it is.
        /// </summary>
        public void MeasureStop()
        {
            this.SerialCommunication.StopMeasure();
        }

        /// <summary>
        /// Reads the device status, retrying for as long as the answer is rejected with
        /// AnswerIncorrectException. There is no retry limit, and any other exception propagates to
        /// the caller.
        /// </summary>
        public StatusResult CheckStatus()
        {
            StatusResult statusResult = null;
            var errorReadSatus = false;

            do
            {
                try
                {
                    statusResult = new StatusResult(this.SerialCommunication.CheckStatus());
                    errorReadSatus = false;
                    // A successful status read counts as contact with the device, so it resets the
                    // keep-alive timer just as a reload does.
                    this.DateTimeOfLastReloadStatus = DateTime.Now;
                }
                catch (AnswerIncorrectException)
                {
                    errorReadSatus = true;
                }
            }
            while (errorReadSatus);

            return statusResult;
        }

        #region Asynchroniczne

        public MeasureContainers.WelderVoltageMeasureResult WelderVoltage(MeasureContainers.WelderVoltageMeasureInput welderVoltageMeasureInput)
        {
            throw new NotImplementedException();
        }

        public MeasureContainers.IlMeasureResult Il(MeasureContainers.IlMeasureInput ilMeasureInput)
        {
            throw new NotImplementedException();
        }

        public void IlStart(MeasureContainers.IlMeasureInput ilMeasureInput)
        {
            throw new NotImplementedException();
        }

        public MeasureContainers.IlMeasureResult IlReadResult()
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// The result container doubles as the input. StartManualMeasurment recognises its type,
        /// only stops any running measurement and sets a 2 s time, and then the first two values of
        /// the last sample fill the result.
        /// </summary>
        public MeasureContainers.PreVoltageMeasureResult PreVoltage()
        {
            MeasureContainers.PreVoltageMeasureResult result = new MeasureContainers.PreVoltageMeasureResult();
            this.ManualMeasurment(result, ref result);

            return result;
        }

        public void RpeStart(MeasureContainers.RpeMeasureInput rpeMeasureInput)
        {
            throw new NotImplementedException();
        }

        public MeasureContainers.RpeMeasureResult RpeReadResult()
        {
            throw new NotImplementedException();
        }

        #region Pomiary wysokonapięciowe

        /// <summary>
        /// Starts an insulation measurement and returns at once, leaving keep-alive enabled. The
        /// initial time of 5 is overwritten by the out parameter and discarded.
        /// </summary>
        public void RisoVoltageEfficient(MeasureContainers.RisoMeasureInput risoMeasureInput)
        {
            byte time = 5;
            this.StartManualMeasurment(risoMeasureInput, out time);
        }

        /// <summary>
        /// Collects the insulation result started by RisoVoltageEfficient, using a fixed 5 s
        /// window. ManualMeasurment turns keep-alive off as it begins.
        /// </summary>
        public MeasureContainers.RisoMeasureResult ReadRisoVoltageEfficitResult()
        {
            MeasureContainers.RisoMeasureResult result = new MeasureContainers.RisoMeasureResult();
            byte time = 5;
            this.ManualMeasurment(ref result, time);
            return result;
        }

        /// <summary>
        /// Runs a plain L-N check (2 s) before the insulation measurement. Its result is discarded,
        /// but a failure in it throws before insulation is measured.
        /// </summary>
        public MeasureContainers.RisoMeasureResult Riso(MeasureContainers.RisoMeasureInput risoMeasureInput)
        {

            MeasureContainers.RlnMeasureResult resultRln = new MeasureContainers.RlnMeasureResult();
            MeasureContainers.RlnMeasureInput rlnMeasureInput = new MeasureContainers.RlnMeasureInput(PatEnums.RlnMeasureMethod.Rln);
            MeasureContainers.RisoMeasureResult result = new MeasureContainers.RisoMeasureResult();

            this.ManualMeasurment(rlnMeasureInput, ref resultRln);
            this.ManualMeasurment(risoMeasureInput, ref result);

            return result;
        }

        /// <summary>
        /// The returned RpeR has the input's AutoZero subtracted, for example 0.35 − 0.10 = 0.25.
        /// Limit is copied from the intermediate result, which ManualMeasurment leaves as NaN.
        /// </summary>
        public MeasureContainers.RpeMeasureResult Rpe(MeasureContainers.RpeMeasureInput rpeMeasureInput)
        {
            MeasureContainers.RpeMeasureResult result = new MeasureContainers.RpeMeasureResult();
            this.ManualMeasurment(rpeMeasureInput, ref result);

            result = new MeasureContainers.RpeMeasureResult(result.RpeR - rpeMeasureInput.AutoZero, result.Limit);

            return result;
        }

        #endregion

        public MeasureContainers.RpeAutoZeroMeasureResult RpeAutoZero(MeasureContainers.RpeAutoZeroMeasureInput rpeMeasureAutoZeroInput)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Runs one leakage measurement synchronously, with the window set by the input's Time.
        /// </summary>
        public MeasureContainers.IsubMeasureResult Isub(MeasureContainers.IsubMeasureInput isubMeasureInput)
        {
            MeasureContainers.IsubMeasureResult result = new MeasureContainers.IsubMeasureResult();
            this.ManualMeasurment(isubMeasureInput, ref result);
            return result;
        }

        public MeasureContainers.IdeltaMeasureResult Idelta(MeasureContainers.IdeltaMeasureInput ideltaMeasureInput)
        {
            MeasureContainers.IdeltaMeasureResult result = new MeasureContainers.IdeltaMeasureResult();
            this.ManualMeasurment(ideltaMeasureInput, ref result);
            return result;
        }

        public MeasureContainers.ItouchMeasureResult Itouch(MeasureContainers.ItouchMeasureInput itouchMeasureInput)
        {
            MeasureContainers.ItouchMeasureResult result = new MeasureContainers.ItouchMeasureResult();
            this.ManualMeasurment(itouchMeasureInput, ref result);
            return result;
        }

        /// <summary>
        /// Starts a touch-current measurement and returns at once, with keep-alive enabled. The out
        /// time is not used afterwards.
        /// </summary>
        public void ItouchStart(MeasureContainers.ItouchMeasureInput itouchMeasureInput)
        {
            byte time = 5;
            this.StartManualMeasurment(itouchMeasureInput, out time);
        }

        /// <summary>
        /// Collects the touch-current result with a fixed 5 s window, whatever time the input gave.
        /// </summary>
        public MeasureContainers.ItouchMeasureResult ItouchReadResult()
        {
            MeasureContainers.ItouchMeasureResult result = new MeasureContainers.ItouchMeasureResult();
            byte time = 5;
            this.ManualMeasurment(ref result, time);
            return result;
        }

        /// <summary>
        /// The L-N time is fixed by the method (2 s for Rln, 15 s for IEC), not taken from the
        /// input.
        /// </summary>
        public MeasureContainers.RlnMeasureResult Rln(MeasureContainers.RlnMeasureInput rlnMeasureInput)
        {
            MeasureContainers.RlnMeasureResult result = new MeasureContainers.RlnMeasureResult();
            this.ManualMeasurment(rlnMeasureInput, ref result);

            return result;
        }

        public MeasureContainers.IpeMeasureResult Ipe(MeasureContainers.IpeMeasureInput ipeMeasureInput)
        {
            MeasureContainers.IpeMeasureResult result = new MeasureContainers.IpeMeasureResult();
            this.ManualMeasurment(ipeMeasureInput, ref result);
            return result;
        }

        /// <summary>
        /// Synchronous power measurement using the input's time. The split pair PowerStart and
        /// PowerResult uses a fixed 10 s read window instead.
        /// </summary>
        public MeasureContainers.PowerMeasureResult Power(MeasureContainers.PowerMeasureInput powerMeasureInput)
        {
            MeasureContainers.PowerMeasureResult result = new MeasureContainers.PowerMeasureResult();
            this.ManualMeasurment(powerMeasureInput, ref result);
            return result;
        }

        public void PowerStart(MeasureContainers.PowerMeasureInput powerMeasureInput)
        {
            byte time = 5;
            this.StartManualMeasurment(powerMeasureInput, out time);
        }

        /// <summary>
        /// Reads with a 10 s window, so the poll can run for up to 40 s before giving up.
        /// </summary>
        public MeasureContainers.PowerMeasureResult PowerResult()
        {
            MeasureContainers.PowerMeasureResult result = new MeasureContainers.PowerMeasureResult();
            byte time = 10;
            this.ManualMeasurment(ref result, time);
            return result;
        }

        /// <summary>
        /// Runs an IEC L-N check (15 s) and, depending on the result code, then runs the
        /// earth-resistance and insulation measurements configured in the input.
        /// </summary>
        public MeasureContainers.IecMeasureResult Iec(MeasureContainers.IecMeasureInput iecMeasureInput)
        {
            bool Isc = false;
            MeasureContainers.RlnMeasureInput rlnMeasureInput = new MeasureContainers.RlnMeasureInput(PatEnums.RlnMeasureMethod.IEC);
            MeasureContainers.RlnMeasureResult rlnMeasureResult = new MeasureContainers.RlnMeasureResult();

            MeasureContainers.RisoMeasureResult risoMeasureResult = new MeasureContainers.RisoMeasureResult();
            MeasureContainers.RpeMeasureResult rpeMeasureResult = new MeasureContainers.RpeMeasureResult();

            this.ManualMeasurment(rlnMeasureInput, ref rlnMeasureResult);
            // The first value of the L-N sample is cast to a result code. A short throws
            // ShortCircuitWireException, and any code without a case throws
            // NotImplementedException.
            switch ((Enums.RlnResult)rlnMeasureResult.RlnR)
            {
                case Enums.RlnResult.L_N_OK:
                    Isc = false;
                    // OK and swapped wiring both continue into the open-conductor branch; only the
                    // Isc flag they set differs.
                    goto case Enums.RlnResult.L_Open;
                case Enums.RlnResult.L_N_SHORT:
                    throw new ShortCircuitWireException();
                case Enums.RlnResult.L_N_SWAP:
                    Isc = true;
                    goto case Enums.RlnResult.L_Open;
                default:
                    throw new NotImplementedException();
                case Enums.RlnResult.L_Open:
                case Enums.RlnResult.N_Open:
                    // A part with Time 0 is skipped, and its default-constructed result is
                    // returned in its place.
                    if (iecMeasureInput.RpeMeasureInput.Time > 0)
                    {
                        this.ManualMeasurment(iecMeasureInput.RpeMeasureInput, ref rpeMeasureResult);
                    }

                    if (iecMeasureInput.RisoMeasureInput.Time > 0)
                    {
                        this.ManualMeasurment(iecMeasureInput.RisoMeasureInput, ref risoMeasureResult);
                    }

                    // Open L or N wiring also reaches this return, with Isc false.
                    return new MeasureContainers.IecMeasureResult(rpeMeasureResult, risoMeasureResult, Isc);
            }
        }

        /// <summary>
        /// Selects the socket or IEC test-current routine by measure method. Any other method
        /// throws.
        /// </summary>
        public void RcdCurrentTest(MeasureContainers.RcdCurrentTestInput rcdCurrentTestInput)
        {
            // For the socket method this value is discarded, because the out parameter is
            // overwritten by the measured Re. Only the IEC method uses the shunt resistance from
            // the input.
            float resistance = (float)rcdCurrentTestInput.ShuntResistance;

            switch (rcdCurrentTestInput.MeasureMethod)
            {
                case PatEnums.MeasureMethod.Socket:
                    this.GenerateTestRcdCurrent(rcdCurrentTestInput.CurrentRcd, rcdCurrentTestInput.MultiplierCurrentRcd, out resistance, true);
                    break;
                case PatEnums.MeasureMethod.IEC:
                    this.GenerateTestRcdIecCurrent(rcdCurrentTestInput.CurrentRcd, rcdCurrentTestInput.MultiplierCurrentRcd, ref resistance, true);
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns the largest allowed earth-test current for a resistance. It is the smallest of
        /// the nominal current, √(120/R) and 10/R. For example, 10 A at R = 2 gives min(10, 7.75,
        /// 5) = 5, and at R = 0.1 it gives min(10, 34.6, 100) = 10.
        /// </summary>
        public double GetMaxCurrentForRpeMeasure(PatEnums.RpeCurrent rpeCurrent, double resistance)
        {
            double nominalCurrent = 0;
            double constU = 120;
            double constP = 10;

            switch (rpeCurrent)
            {
                case PatEnums.RpeCurrent.I200mA:
                    return 0.2;

                case PatEnums.RpeCurrent.I10A:
                    nominalCurrent = 10;
                    break;

                case PatEnums.RpeCurrent.I25A:
                    nominalCurrent = 25;
                    break;

                // No current selected returns double.MaxValue as the limit. An enum value with no
                // case here leaves the nominal current at 0, so the result is 0 for any positive
                // resistance.
                case PatEnums.RpeCurrent.None:
                    return double.MaxValue;
            }

            // At R = 0 both terms become positive infinity and the nominal current wins. A
            // negative R makes the square root NaN, which Math.Min passes through.
            double i1 = Math.Sqrt(constU / resistance);
            double i2 = constP / resistance;

            // The 200 mA setting returned earlier, so it is never limited by resistance.
            return Math.Min(nominalCurrent, Math.Min(i1, i2));
        }

        /// <summary>
        /// automat pomiarowy - rozpoczęcie pomiaru dla podanego elementu pomiarowego
        /// </summary>
        /// <param name="measureInput">element pomiarowy MeasureInput</param>
        private void StartManualMeasurment(object measureInput, out byte time)
        {
            byte measureType = 0x00;
            ushort variant = 0;
            uint reserve = 0x0;
            time = 0;

            StatusResult statusResult = this.CheckStatus();

            // czy rozpocząć pomiar awaryjnie, gdy urządzenie jest w trakcie pomiaru?
            if (statusResult.MeasureType != Enums.MeasureTypeEnum.Monitoring)
            {
                // StopMeasure also clears the keep-alive flag before the state is read again.
                this.StopMeasure();
                statusResult = this.CheckStatus();
            }

            // czy można zacząć pomiar?
            if ((statusResult.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_STRAIGHT) && (statusResult.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_CROSS) && (statusResult.MeasureType == 0))
            {
                // As in the RCD paths, this test applies only when MeasureType is 0, and it
                // reports both the monitoring state and the measure type.
                throw new Exception("Error [" + (int)statusResult.Status2Monitoring + "]: " + System.Enum.GetName(typeof(Enums.Status2MonitoringEnum), statusResult.Status2Monitoring) + ". Method: StartManualMeasurment. " + System.Enum.GetName(typeof(Enums.MeasureTypeEnum), statusResult.MeasureType));
            }

            // ustaw czas odczekania & start - riso efc
            if (measureInput is MeasureContainers.RisoMeasureInput)
            {
                // Each recognised input type overwrites all four frame values. An input that
                // matches no type leaves the type, time, variant and reserve at 0 and still sends
                // the frame below.
                ushort risoRangeCode = 0;

                switch (((MeasureContainers.RisoMeasureInput)measureInput).RisoUn)
                {
                    case PatEnums.RisoGeneratorVoltage.Riso100V:
                        risoRangeCode = 0x0001;
                        break;

                    case PatEnums.RisoGeneratorVoltage.Riso250V:
                        risoRangeCode = 0x0002;
                        break;

                    case PatEnums.RisoGeneratorVoltage.Riso500V:
                        risoRangeCode = 0x0003;
                        break;

                    default:
                        throw new NotImplementedException();
                }

                ushort method = 0x0000;

                switch (((MeasureContainers.RisoMeasureInput)measureInput).MeasureMethod)
                {
                    case PatEnums.MeasureMethod.ProbeToProbe:
                        method = 0x0000;
                        break;

                    case PatEnums.MeasureMethod.ProbeToSocket:
                        method = 0x0010;
                        break;

                    case PatEnums.MeasureMethod.IEC:
                        method = 0x0004;
                        break;

                    default:
                        throw new NotImplementedException();
                }

                // Variant is the voltage code plus the method code. For example, 250 V
                // probe-to-socket gives 0x0002 + 0x0010 = 0x0012.
                variant = (ushort)(risoRangeCode + method);
                time = (byte)((MeasureContainers.RisoMeasureInput)measureInput).Time;
                measureType = 0x03;
                reserve = 0xFF;
            }

            // ustaw czas odczekania & start - rpe
            if (measureInput is MeasureContainers.RpeMeasureInput)
            {
                ushort rpeCurrentCode = 0;

                // This switch has no default, so an unlisted current keeps code 0, the same code
                // as 200 mA.
                switch (((MeasureContainers.RpeMeasureInput)measureInput).RpeCurrent)
                {
                    case PatEnums.RpeCurrent.I200mA:
                        rpeCurrentCode = 0x0000;
                        break;
                    case PatEnums.RpeCurrent.I10A:
                        rpeCurrentCode = 0x0004;
                        break;
                    case PatEnums.RpeCurrent.I25A:
                        rpeCurrentCode = 0x0006;
                        break;
                }

                ushort rpeMethodCode = 0;

                switch (((MeasureContainers.RpeMeasureInput)measureInput).MeasureMethod)
                {
                    case PatEnums.MeasureMethod.ProbeToProbe:
                        rpeMethodCode = 0x0001;
                        break;

                    case PatEnums.MeasureMethod.ProbeToSocket:
                        rpeMethodCode = 0x0000;
                        break;

                    case PatEnums.MeasureMethod.IEC:
                        rpeMethodCode = 0x0008;
                        break;

                    default:
                        throw new NotImplementedException();
                }

                // For example, 10 A with the IEC method gives 0x0004 + 0x0008 = 0x000C.
                variant = (ushort)(rpeCurrentCode + rpeMethodCode);
                time = (byte)((MeasureContainers.RpeMeasureInput)measureInput).Time;
                measureType = 0x02;
                reserve = 0xFF;
            }

            // isub
            if (measureInput is MeasureContainers.IsubMeasureInput)
            {
                // Leakage has no variant options and takes only its time from the input.
                variant = 0;
                time = (byte)((MeasureContainers.IsubMeasureInput)measureInput).Time;
                measureType = 0x04;
                reserve = 0xFF;
            }

            // ipe
            if (measureInput is MeasureContainers.IpeMeasureInput)
            {
                // The clamp choice is the only variant bit for PE current, and the same encoding
                // is reused for differential current and power below.
                ushort clampsCode = 0;

                switch (((MeasureContainers.IpeMeasureInput)measureInput).UseClamps)
                {
                    case PatEnums.UseClamps.Yes:
                        clampsCode = 0x0001;
                        break;

                    case PatEnums.UseClamps.No:
                        clampsCode = 0x0000;
                        break;

                    default:
                        throw new NotImplementedException();
                }

                variant = clampsCode;
                time = (byte)((MeasureContainers.IpeMeasureInput)measureInput).Time;
                measureType = 0x05;
                reserve = 0xFF;
            }

            // idelta
            if (measureInput is MeasureContainers.IdeltaMeasureInput)
            {
                ushort clampsCode = 0;

                switch (((MeasureContainers.IdeltaMeasureInput)measureInput).UseClamps)
                {
                    case PatEnums.UseClamps.Yes:
                        clampsCode = 0x0001;
                        break;

                    case PatEnums.UseClamps.No:
                        clampsCode = 0x0000;
                        break;

                    default:
                        throw new NotImplementedException();
                }

                variant = clampsCode;
                time = (byte)((MeasureContainers.IdeltaMeasureInput)measureInput).Time;
                measureType = 0x06;
                reserve = 0xFF;
            }

            // itouch
            if (measureInput is MeasureContainers.ItouchMeasureInput)
            {
                variant = 0;
                time = (byte)((MeasureContainers.ItouchMeasureInput)measureInput).Time;
                measureType = 0x07;
                reserve = 0xFF;
            }

            // power
            if (measureInput is MeasureContainers.PowerMeasureInput)
            {
                ushort clampsCode = 0;

                switch (((MeasureContainers.PowerMeasureInput)measureInput).UseClamps)
                {
                    case PatEnums.UseClamps.Yes:
                        clampsCode = 0x0001;
                        break;

                    case PatEnums.UseClamps.No:
                        clampsCode = 0x0000;
                        break;

                    default:
                        throw new NotImplementedException();
                }

                variant = clampsCode;
                time = (byte)((MeasureContainers.PowerMeasureInput)measureInput).Time;
                measureType = 0x08;
                reserve = 0xFF;
            }

            // rln
            if (measureInput is MeasureContainers.RlnMeasureInput)
            {
                ushort rlnMethodCode = 0;

                switch (((MeasureContainers.RlnMeasureInput)measureInput).MeasureMethod)
                {
                    // The L-N time is set here instead of being read from the input: 2 s for Rln
                    // and 15 s for IEC.
                    case PatEnums.RlnMeasureMethod.Rln:
                        rlnMethodCode = 0x0001;
                        time = 2;
                        break;

                    case PatEnums.RlnMeasureMethod.IEC:
                        rlnMethodCode = 0x0002;
                        time = 15;
                        break;

                    default:
                        throw new NotImplementedException();
                }

                variant = rlnMethodCode;
                measureType = 0x01;
                reserve = 0xFF;
            }

            // A pre-voltage result used as input sends no settings and no start command. Only stop
            // frames go out, the time is set to 2 s, and the read loop picks up whatever the
            // device reports.
            if (measureInput is MeasureContainers.PreVoltageMeasureResult)
            {
                this.StopMeasure();
                this.StopMeasure();
                this.StopMeasure();
                time = 2;
                return;
            }

            // The settings frame goes out only after the state check, and half a second is allowed
            // before polling.
            this.SettingMeasurement(measureType, time, variant, reserve);
            Thread.Sleep(500);

            // The shared counter allows at most 16 status polls. Once it exceeds 15,
            // MeasurmentNotStartedException is thrown.
            const int CounterMax = 30;
            bool ifWrongFunctionfOperation = true;
            for (int i = 0; ifWrongFunctionfOperation; i++)
            {
                if (i > (CounterMax / 2))
                {
                    throw new MeasurmentNotStartedException();
                }

                statusResult = this.CheckStatus();

                switch (statusResult.Status2Functions)
                {
                    // An init error is always fatal. The inner loop keeps polling every 500 ms on
                    // the same counter and throws VoltageOnConnectorsException if that error
                    // appears. Otherwise it throws a generic exception once the counter reaches
                    // 15.
                    case Enums.Status2FunctionEnum.FUNC_INIT_ERROR:
                        for (; i < (CounterMax / 2); i++)
                        {
                            statusResult = this.CheckStatus();
                            if (statusResult.CriticalError == Enums.CriticalErrorMeasureEnum.VoltageOnConnectors)
                            {
                                throw new VoltageOnConnectorsException();
                            }

                            // czekaj pół sekundy
                            Thread.Sleep(500);
                        }

                        throw new Exception("Error [" + (int)statusResult.Status2Functions + "]: " + System.Enum.GetName(typeof(Enums.Status2FunctionEnum), statusResult.Status2Functions) + ". Method: StartManualMeasurment, Status2FunctionEnum.FUNC_INIT_ERROR.");

                    // Only FUNC_READY leaves the loop. Every other state waits 500 ms and polls
                    // again.
                    case Enums.Status2FunctionEnum.FUNC_READY:
                        ifWrongFunctionfOperation = false;
                        break;

                    default:
                        // czekaj pół sekundy
                        Thread.Sleep(500);
                        break;
                }
            }

            // start pomiaru
            this.StartMeasure();

            // włączenie automatycznego podtrzymywania komunikacji
            // przyspieszone pomiary nie mogą tego wykonywać
            if ((measureInput is MeasureContainers.PowerMeasureInput) ||
                (measureInput is MeasureContainers.ItouchMeasureInput) ||
                (measureInput is MeasureContainers.RisoMeasureInput))
            {
                // The timestamp is set before enabling, so the first keep-alive is due 500 ms
                // after the start instead of at once.
                this.DateTimeOfLastReloadStatus = DateTime.Now;
                this.StartReloadStatus();
            }
        }

        /// <summary>
        /// pomiary awtomatyczne, nie wymagają wywoływania innych metod synchronicznych poza StartMeasurement
        /// </summary>
        /// <param name="measureResult">wskaźnik na wynik pomiaru</param>
        /// <param name="time">czas pomiaru manualnego</param>
        private void ManualMeasurment<TmeasureResult>(ref TmeasureResult measureResult, byte time)
        {
            // Polls for at most time + 30 seconds. For example, a time of 5 gives a 35 s limit,
            // and the loop can end after 5 s once a sample exists. Only the last sample collected
            // is used.
            DateTime dateTimeStart = DateTime.Now;
            List<float[]> results = new List<float[]>();

            // na wypadek gdyby włączone to wyłączamy
            this.StopReloadStatus();

            // Turning keep-alive off first stops reload requests from interleaving with these
            // status and result reads.
            while ((dateTimeStart.AddSeconds(time + 30)) > DateTime.Now)
            {
                StatusResult statusResult = this.CheckStatus();

                if (statusResult.CriticalError == Enums.CriticalErrorMeasureEnum.VoltageOnConnectors)
                {
                    throw new VoltageOnConnectorsException();
                }

                // A sample is collected whenever the new-result flag is set, or when an L-N
                // measurement reports ready. This branch does not sleep, so samples can be read
                // back to back.
                if (statusResult.NewMeasureResult || ((Enums.Status2FunctionEnum.FUNC_READY == statusResult.Status2Functions) && (Enums.MeasureTypeEnum.R_L_N == statusResult.MeasureType)))
                {
                    results.Add(this.GetMeasureResult());
                }
                else if (statusResult.Status2Functions == Enums.Status2FunctionEnum.FUNC_STOPPING || statusResult.Status2Functions == Enums.Status2FunctionEnum.FUNC_READY)
                {
                    // A stopping or ready device with no new result ends the wait, even before the
                    // measurement time has run out.
                    break;
                }
                else
                {
                    // czekaj pół sekundy
                    Thread.Sleep(500);
                }

                // Leaving early after the time has passed needs at least one sample. Without any,
                // polling continues until the extended limit.
                if (((dateTimeStart.AddSeconds(time)) < DateTime.Now) && (results.Count > 0))
                {
                    break;
                }
            }

            // nie dokończony pomiar
            if (results.Count <= 0)
            {
                throw new MeasurmentNotStartedException();
            }

            // Each result type maps fixed positions of the last sample array. A sample shorter
            // than the indices used throws IndexOutOfRangeException, and a result type with no
            // branch here is returned unchanged.
            if (measureResult is MeasureContainers.RisoMeasureResult)
            {
                int lastIndex = results.Count - 1;
                measureResult = (TmeasureResult)(object)new MeasureContainers.RisoMeasureResult(results[lastIndex][0], results[lastIndex][1], results[lastIndex][2], float.NaN, false);
                return;
            }

            if (measureResult is MeasureContainers.RpeMeasureResult)
            {
                int lastIndex = results.Count - 1;
                measureResult = (TmeasureResult)(object)new MeasureContainers.RpeMeasureResult(results[lastIndex][0], float.NaN);
                return;
            }

            if (measureResult is MeasureContainers.IsubMeasureResult)
            {
                int lastIndex = results.Count - 1;
                measureResult = (TmeasureResult)(object)new MeasureContainers.IsubMeasureResult(results[lastIndex][0], float.NaN);
                return;
            }

            if (measureResult is MeasureContainers.IpeMeasureResult)
            {
                int lastIndex = results.Count - 1;
                measureResult = (TmeasureResult)(object)new MeasureContainers.IpeMeasureResult(results[lastIndex][0], float.NaN);
                return;
            }

            if (measureResult is MeasureContainers.IdeltaMeasureResult)
            {
                int lastIndex = results.Count - 1;
                measureResult = (TmeasureResult)(object)new MeasureContainers.IdeltaMeasureResult(results[lastIndex][0], float.NaN);
                return;
            }

            if (measureResult is MeasureContainers.ItouchMeasureResult)
            {
                int lastIndex = results.Count - 1;
                measureResult = (TmeasureResult)(object)new MeasureContainers.ItouchMeasureResult(results[lastIndex][0], float.NaN, false);
                return;
            }

            if (measureResult is MeasureContainers.PowerMeasureResult)
            {
                int lastIndex = results.Count - 1;
                // Power uses sample elements 5, 2, 4, 2 and 3 in that order, so element 2 fills
                // two constructor arguments.
                measureResult = (TmeasureResult)(object)new MeasureContainers.PowerMeasureResult(results[lastIndex][5], results[lastIndex][2], results[lastIndex][4], results[lastIndex][2], float.NaN, results[lastIndex][3]);
                return;
            }

            if (measureResult is MeasureContainers.PreVoltageMeasureResult)
            {
                int lastIndex = results.Count - 1;
                measureResult = (TmeasureResult)(object)new MeasureContainers.PreVoltageMeasureResult(results[lastIndex][0], results[lastIndex][1]);
                return;
            }

            if (measureResult is MeasureContainers.RlnMeasureResult)
            {
                int lastIndex = results.Count - 1;
                measureResult = (TmeasureResult)(object)new MeasureContainers.RlnMeasureResult(results[lastIndex][0], false);
                return;
            }
        }

        /// <summary>
        /// Synchronous pairing: the time chosen by StartManualMeasurment becomes the read window,
        /// so both calls always agree on duration.
        /// </summary>
        private void ManualMeasurment<TmeasureResult>(object measureInput, ref TmeasureResult measureResult)
        {
            byte time = 0;
            this.StartManualMeasurment(measureInput, out time);
            this.ManualMeasurment(ref measureResult, time);
        }

        /// <summary>
        /// Measures Re with an UbRe RCD command using the caller's resistance. After checking state
        /// and waiting up to 20 s for ready, it starts the measurement and overwrites resistance
        /// with the first value of the Ub result.
        /// </summary>
        private void MeasureRe(PatEnums.CurrentRcd current, PatEnums.MultiplierCurrentRcd multiplier, ref float resistance)
        {
            Thread.Sleep(500);
            StatusResult rcdStatus = this.CheckStatus();

            if ((rcdStatus.MeasureType != Enums.MeasureTypeEnum.RcdSupply) && (rcdStatus.CriticalError != Enums.CriticalErrorMeasureEnum.NoError))
            {
                throw new Exception("Error [" + (int)rcdStatus.CriticalError + "]: " + System.Enum.GetName(typeof(Enums.CriticalErrorMeasureEnum), rcdStatus.CriticalError));
            }

            if ((rcdStatus.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_STRAIGHT) && (rcdStatus.Status2Monitoring != Enums.Status2MonitoringEnum.START_TEST_VALID_LN_CROSS) && (rcdStatus.MeasureType == 0))
            {
                throw new Exception(string.Concat("Error [", (int)rcdStatus.Status2Monitoring, "]: ", Enum.GetName(typeof(Enums.Status2MonitoringEnum), rcdStatus.Status2Monitoring)));
            }

            Thread.Sleep(200);

            // The caller's incoming resistance is sent with the command and then replaced by the
            // measured value below.
            this.SerialCommunication.MeasureRcd(Enums.RcdMeasureTypeEnum.UbRe, current, multiplier, resistance);

            DateTime dateTimeStart = DateTime.Now;
            do
            {
                Thread.Sleep(500);

                if ((DateTime.Now - dateTimeStart) > new TimeSpan(0, 0, 0, 20, 0))
                {
                    throw new MeasurmentNotStartedException();
                }

                rcdStatus = this.CheckStatus();

                if (rcdStatus.Status2Functions == Enums.Status2FunctionEnum.FUNC_INIT_ERROR)
                {
                    Thread.Sleep(500);
                    this.SerialCommunication.GetMeasureResult(out var result);

                    if (result != Enums.RcdCheckObjectErrorEnum.NoError)
                    {
                        throw new Exception(string.Concat("Error [", (int)result, "]: ", Enum.GetName(typeof(Enums.RcdCheckObjectErrorEnum), result)));
                    }
                }
            }
            while (rcdStatus.Status2Functions != Enums.Status2FunctionEnum.FUNC_READY);

            // The Ub result is read immediately after the start command, and element 0 becomes the
            // new resistance.
            this.SerialCommunication.StartMeasure();
            resistance = this.SerialCommunication.GetMeasureUbResult()[0];
        }

        /// <summary>
        /// Packs the last two decimal digits as BCD: the tens digit goes in the high nibble and the
        /// units in the low nibble. For example, 59 gives 0x59, and 123 gives 0x23 because the
        /// hundreds digit is dropped.
        /// </summary>
        private byte ConvertToBcd(byte value)
        {
            return (byte)(((value / 10 % 10) << 4) + (value % 10));
        }
    }
}
