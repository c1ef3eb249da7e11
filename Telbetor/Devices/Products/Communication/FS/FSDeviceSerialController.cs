/*
 * Drives a meter over the FS serial protocol: it sets up the port, reads and writes calibration
 * coefficients in numbered slots, keeps the serial number and calibrated-steps mask as files on
 * the meter, and forwards the measurement and generator commands to SerialCommunication.
 * Subclasses supply the battery slot index and the raw supply reading, and CheckSupply turns them
 * into a voltage. Device and port errors from coefficient reads are collected per slot, while file
 * read or write errors on the steps mask are rethrown as AnswerIncorrectException. The test,
 * discovery and autodetection members work by checking the device name the meter reports against
 * Device.Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.Devices.Products.Communication.FS.Families.MPI520;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using DevicesResources = Telbetor.Devices.Properties.Resources;
using ProductsResources = Telbetor.Devices.Products.Properties.Resources;

namespace Telbetor.Devices.Products.Communication.FS
{
    /// <summary>
    /// Controller of a meter speaking the FS protocol: calibration coefficients live in numbered
    /// slots of up to three floats (A, B, C), and the meter keeps a small file system where the
    /// serial number and the calibrated steps are stored.
    /// </summary>
    public abstract class FSDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        : SerialPortDeviceController<TSerialPortCommunication, TFrameBuilder, SerialPortDeviceControllerSettings>,
            IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController
        where TSerialPortCommunication : FSDeviceSerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : FSDeviceFrameBuilder, new()
    {
        /// <summary>
        /// Reads join SystemDirectory and this name with "/"; writes pass the name and directory to
        /// WriteFile separately.
        /// </summary>
        private const string s_SerialNumberFile = "SERIAL";
        private const string s_CalibratedStepsFile = "CALSTEPS";

        /// <summary>
        /// Parameter name to coefficient slot; the _A/_B/_C suffix of a name picks the part of the
        /// slot, so the parts of one set share an index.
        /// </summary>
        public Dictionary<string, ushort> DeviceParameterMemoryLocation { get; } = new Dictionary<string, ushort>();

        /// <summary>
        /// Slot whose A and B coefficients CheckSupply uses to turn the raw supply reading into
        /// volts.
        /// </summary>
        public abstract ushort CoeffBatteryIndex { get; }

        /// <summary>
        /// These three limits are passed on to CheckSupplyResult; CheckSupply also derives its
        /// plausibility window from the minimal and maximal values.
        /// </summary>
        public virtual double MinimalSupplyVoltage => 4.2;

        public virtual double WarningSupplyVoltage => 4.5;

        public virtual double MaximalSupplyVoltage => 7;

        /// <summary>
        /// Directory of the meter's file system holding the serial number and calibrated steps.
        /// </summary>
        protected virtual string SystemDirectory => "SYSTEM";

        /// <summary>
        /// Raw supply reading that CheckSupply multiplies by coefficient A.
        /// </summary>
        public abstract double GetSupplyVoltageBit();

        public override bool ConfigureSerialPortInitialParameters()
        {
            // When the current properties cannot be imported, false is returned and no settings
            // are changed.
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }
            // The changes below reach the port only through SetDeviceControlBlock, SetTimeouts and
            // finally SetPortProperties.
            var dcb = SerialPort.DeviceControlBlock;
            var timeouts = SerialPort.Timeouts;
            // 115200 baud, 8 data bits, no parity, one stop bit, no flow control.
            dcb.BaudRate = Baudrate.Bauds115200;
            dcb.Parity = Parity.NoParity;
            dcb.StopBits = StopBits.OneStopBit;
            dcb.ByteSize = 8;
            dcb.RtsControl = RtsControl.Enabled;
            dcb.DtrControl = DtrControl.Enabled;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;
            // Reads give up after a 50 ms gap between bytes or after 1000 ms plus 5 ms per byte,
            // so a 20-byte read may take up to 1100 ms; writes use the same total formula.
            timeouts.ReadIntervalTimeout = 50;
            timeouts.ReadTotalTimeoutConstant = 1000;
            timeouts.ReadTotalTimeoutMultiplier = 5;
            timeouts.WriteTotalTimeoutConstant = 1000;
            timeouts.WriteTotalTimeoutMultiplier = 5;
            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
            SerialPort.Purge(true, true, true, true);

            // Unlike a failed import, which returns false, a failure to apply the settings throws.
            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }
            return true;
        }

        #region Coefficients

        public ushort GetMemoryLocation(string parameterName)
        {
            // An unknown name throws ArgumentException with the name as the parameter name, so
            // callers must use names registered in DeviceParameterMemoryLocation.
            if (!DeviceParameterMemoryLocation.TryGetValue(parameterName, out ushort location))
            {
                throw new ArgumentException(DevicesResources.M_InvalidDeviceParameterName, parameterName);
            }
            return location;
        }

        /// <summary>
        /// The whole slot is still read; the unneeded coefficients are discarded.
        /// </summary>
        public void LoadCoeffcients(ref ushort index, out float coeffA)
        {
            LoadCoeffcients(ref index, out coeffA, out _, out _);
        }

        public void LoadCoeffcients(ref ushort index, out float coeffA, out float coeffB)
        {
            LoadCoeffcients(ref index, out coeffA, out coeffB, out _);
        }

        /// <summary>
        /// The meter answers with the index it read; another index than the one asked for means
        /// the slot does not exist.
        /// </summary>
        public void LoadCoeffcients(ref ushort index, out float coeffA, out float coeffB, out float coeffC)
        {
            // The index is passed by ref, so after a mismatch the caller's variable holds the
            // index the meter answered with, if the exception is caught.
            ushort requested = index;
            SerialCommunication.LoadCoeffcients(ref index, out _, out coeffA, out coeffB, out coeffC);
            if (index != requested)
            {
                throw new AnswerIncorrectException((Device)Device, ProductsResources.E_IncorrectCoeffIndex);
            }
        }

        /// <summary>
        /// Reads every slot named in DeviceParameterMemoryLocation; a slot that cannot be read is
        /// reported in ReportErrors and the others are still read.
        /// </summary>
        public ReadAllCoefficientsResult LoadAllCoefficients()
        {
            var result = new ReadAllCoefficientsResult();
            // Distinct removes the repeats from the _A/_B/_C names that share a slot, and reads go
            // in ascending slot order: names mapped to 10, 10 and 3 give reads of slot 3 then slot
            // 10.
            foreach (var slot in DeviceParameterMemoryLocation.Values.Distinct().OrderBy(x => x))
            {
                try
                {
                    ushort index = slot;
                    SerialCommunication.LoadCoeffcients(ref index, out ushort numberOfParams, out float coeffA, out float coeffB, out float coeffC);
                    if (index != slot)
                    {
                        // A slot answered with the wrong index is reported as "slot: message" and
                        // left out of Coefficients.
                        result.ReportErrors.Add(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", slot, ProductsResources.E_IncorrectCoeffIndex));
                        continue;
                    }
                    result.Coefficients.Add(new CoefficientGroup { Index = index, NumberOfParams = numberOfParams, CoeffA = coeffA, CoeffB = coeffB, CoeffC = coeffC });
                }
                catch (Exception exception) when (exception is DeviceBaseException || exception is PortOperationException)
                {
                    result.ReportErrors.Add(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", slot, exception.Message));
                }
            }
            return result;
        }

        /// <summary>
        /// The count sent tells the meter how many of the three values to store; unused ones are
        /// sent as 0.
        /// </summary>
        public void SaveCoeffcients(ushort index, float coeffA)
        {
            SerialCommunication.SaveCoeffcients(index, 1, coeffA, 0, 0);
        }

        public void SaveCoeffcients(ushort index, float coeffA, float coeffB)
        {
            SerialCommunication.SaveCoeffcients(index, 2, coeffA, coeffB, 0);
        }

        public void SaveCoeffcients(ushort index, float coeffA, float coeffB, float coeffC)
        {
            SerialCommunication.SaveCoeffcients(index, 3, coeffA, coeffB, coeffC);
        }

        /// <summary>
        /// Each group is sent with its own NumberOfParams as given; an exception stops the loop
        /// with the earlier groups already saved.
        /// </summary>
        public void SaveGroupCoefficients(List<CoefficientGroup> coefficients)
        {
            foreach (var group in coefficients)
            {
                SerialCommunication.SaveCoeffcients(group.Index, group.NumberOfParams, group.CoeffA, group.CoeffB, group.CoeffC);
            }
        }

        #endregion

        #region Files: serial number, calibrated steps

        private byte[] ReadSystemFile(string fileName)
        {
            // Path is SystemDirectory, a slash, then the file name.
            return SerialCommunication.ReadFile(SystemDirectory + "/" + fileName).GetFileContent();
        }

        /// <summary>
        /// The serial number file holds the ASCII text, padded with zeros.
        /// </summary>
        public string ObtainSerialNumber()
        {
            // Only trailing NULs are removed; any other padding or whitespace stays in the string.
            return Encoding.ASCII.GetString(ReadSystemFile(s_SerialNumberFile)).TrimEnd('\0');
        }

        public void SetSerialNumber(string serialNumber)
        {
            // The bytes are written as given, without the zero padding the reader expects to trim.
            SerialCommunication.WriteFile(s_SerialNumberFile, SystemDirectory, Encoding.ASCII.GetBytes(serialNumber));
        }

        /// <summary>
        /// The steps file is a bit mask, bit n set once step n (a CalibratedStepsEnum value) is
        /// calibrated; the mask is read, the bit of the step added and the mask written back.
        /// </summary>
        public void WriteCalibratedSteps(byte step)
        {
            byte[] steps;
            try
            {
                // A failed read is wrapped so the steps file is never overwritten with a mask
                // built from nothing.
                steps = ReadSystemFile(s_CalibratedStepsFile);
            }
            catch (Exception exception) when (exception is DeviceBaseException || exception is PortOperationException)
            {
                throw new AnswerIncorrectException((Device)Device, ProductsResources.E_ReadCalibratedStepsError, exception);
            }
            // The mask grows to reach the step's byte and keeps every bit already set: step 10
            // needs byte 10 / 8 = 1, so the mask has at least two bytes and bit 10 % 8 = 2 is set,
            // mask[1] |= 0x04.
            var mask = new byte[Math.Max(steps.Length, step / 8 + 1)];
            Array.Copy(steps, mask, steps.Length);
            mask[step / 8] |= (byte)(1 << (step % 8));
            try
            {
                // The extended mask replaces the whole file.
                SerialCommunication.WriteFile(s_CalibratedStepsFile, SystemDirectory, mask);
            }
            catch (Exception exception) when (exception is DeviceBaseException || exception is PortOperationException)
            {
                throw new AnswerIncorrectException((Device)Device, ProductsResources.E_WriteCalibratedStepsError, exception);
            }
        }

        public void ClearMeterDataFlash()
        {
            SerialCommunication.ClearMeterDataFlash();
        }

        #endregion

        #region Commands

        public KnobPositionResult GetKnobPosition()
        {
            // The raw value from the meter is cast straight to KnobPositionsEnum.
            return new KnobPositionResult((KnobPositionsEnum)SerialCommunication.GetKnobPosition());
        }

        public void SetRtc(byte day, byte month, ushort year, byte hours, byte minutes)
        {
            SerialCommunication.SetRtc(day, month, year, hours, minutes);
        }

        public void SterringMeasureChannel(byte routeID, byte rangesID, byte range)
        {
            SerialCommunication.SterringMeasureChannel(routeID, rangesID, range);
        }

        public void SterringGeneratorRe(ReGenerationModesEnum mode)
        {
            SerialCommunication.SterringGeneratorRe((byte)mode);
        }

        public RmsAvgResult MeasureADS7822(ushort samplesNum, uint samplesInterval, byte count)
        {
            SerialCommunication.MeasureADS7822(samplesNum, samplesInterval, count, out double bitRms, out double bitAvg);
            // The double RMS and average bit values are narrowed to float.
            return new RmsAvgResult((float)bitRms, (float)bitAvg);
        }

        public double MeasureBattery()
        {
            return SerialCommunication.MeasureBattery();
        }

        public LoopVoltageMeasurementResult MeasureVoltageLoop(LoopRouteSetEnum LNRoute, byte generate, ushort delayms)
        {
            SerialCommunication.MeasureVoltageLoop((byte)LNRoute, generate, delayms, out uint u, out uint up);
            // u becomes Voltage and up becomes UpVoltage.
            return new LoopVoltageMeasurementResult { Voltage = u, UpVoltage = up };
        }

        public RBeepRContResistanceMeasurementResult MeasureRBeepRContResistance(RBeepRContSettingEnum setting)
        {
            SerialCommunication.MeasureRBeepRContResistance((byte)setting, out double forward, out double reverse);
            // The forward reading fills the plus-direction resistance and the reverse reading the
            // minus one.
            return new RBeepRContResistanceMeasurementResult { RContRBeepPlusResistance = forward, RContMinusResistance = reverse };
        }

        public void RcdGeneratorCalibration(SignalType signalType, byte shunt, uint amplitude, uint offset, uint count)
        {
            SerialCommunication.RcdGeneratorCalibration(signalType, shunt, amplitude, offset, count);
        }

        public void RcdGeneratorTest(SignalType signalType, double amplitude, double multiplier, bool correction, uint periods)
        {
            SerialCommunication.RCDGeneratorTest(signalType, amplitude, multiplier, correction, periods);
        }

        /// <summary>
        /// The range is sent as its current in amperes and the multiplier as its factor.
        /// </summary>
        public void RcdGeneratorTest(SignalType signalType, RcdCurrentRange currentRange, RCDMultiplier multiplier, bool correction, uint periods)
        {
            // The converters turn the enum values into doubles; the call goes on to the overload
            // that takes plain numbers.
            var amplitude = (double)new RcdCurrentRangeConverter().ConvertTo(currentRange, typeof(double));
            var factor = (double)new RCDMultiplierConverter().ConvertTo(multiplier, typeof(double));
            RcdGeneratorTest(signalType, amplitude, factor, correction, periods);
        }

        public void MeasureComfirmation()
        {
            SerialCommunication.MeasureComfirmation();
        }

        public double RcdRe(byte shunt, byte range, float current)
        {
            return SerialCommunication.RcdRe(shunt, range, current);
        }

        public void CheckTempLoop(out ushort temperatureZ, out ushort temperatureRCD)
        {
            SerialCommunication.CheckTempLoop(out temperatureZ, out temperatureRCD);
        }

        public void RpeLoop(LoopRouteSetEnum lnroute, byte range, byte shunt, uint current, byte cycleCount, byte intCycleCount, out int up)
        {
            SerialCommunication.RpeLoop((byte)lnroute, range, shunt, current, cycleCount, intCycleCount, out up);
        }

        public void RisoDAC(ushort dacValue, byte range)
        {
            SerialCommunication.RisoDAC(dacValue, range);
        }

        public void RisoUHV(ushort dacValue, byte range)
        {
            SerialCommunication.RisoUHV(dacValue, range);
        }

        public double GetMeasureResult()
        {
            return SerialCommunication.GetMeasureResult();
        }

        public void RisoCurrent(byte range, out double voltage, out double current)
        {
            SerialCommunication.RisoCurrent(range, out voltage, out current);
        }

        public double CurrentClamps(byte range)
        {
            return SerialCommunication.CurrentClamps(range);
        }

        public void SteeringAutoIso(ushort current, out ushort converterResult)
        {
            SerialCommunication.SteeringAutoIso(current, out converterResult);
        }

        /// <summary>
        /// Battery voltage = A * bits + B with the coefficients of slot CoeffBatteryIndex; NaN
        /// when the slot is not calibrated or the value is implausible.
        /// </summary>
        public virtual CheckSupplyResult CheckSupply()
        {
            // LoadCoeffcients throws when the meter answers another slot index, so an index
            // mismatch does not lead to NaN here.
            ushort index = CoeffBatteryIndex;
            LoadCoeffcients(ref index, out float coeffA, out float coeffB);
            // NaN stays the result when either coefficient is NaN, which is how an uncalibrated
            // slot shows.
            double voltage = double.NaN;
            if (!float.IsNaN(coeffA) && !float.IsNaN(coeffB))
            {
                voltage = coeffA * GetSupplyVoltageBit() + coeffB;
                // With the default limits the accepted range is 4.2 / 3 = 1.4 V to 3 * 7 = 21 V,
                // so a computed 0.5 V or 30 V becomes NaN.
                if (voltage < MinimalSupplyVoltage / 3 || voltage > 3 * MaximalSupplyVoltage)
                {
                    voltage = double.NaN;
                }
            }
            // The result carries the limits along with the voltage, so the caller can rank it
            // against them.
            return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, voltage);
        }

        #endregion

        #region Test, discovery, autodetection

        /// <summary>
        /// TestOpenedController is the check run when the port is closed.
        /// </summary>
        public virtual ControllerTestResult TestClosedController() => TestClosedPort(TestOpenedController);

        /// <summary>
        /// Passes when the name the meter reports, without dashes, contains Device.Name without
        /// dashes.
        /// </summary>
        public virtual ControllerTestResult TestOpenedController()
        {
            // Dashes are removed from both sides before the containment test: a reported "XY-1
            // 2.05" becomes "XY1 2.05", which contains "XY1" for a Device.Name of "XY-1".
            var testResult = TestReportedName(ObtainDeviceName,
                deviceName => deviceName.Replace("-", string.Empty).Contains(Device.Name.Replace("-", string.Empty)));
            // The port is recorded as busy for this device name together with whether the test
            // passed.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, testResult.TestResult);
            return testResult;
        }

        public ControllerTestResult TestClosedControllerInBackground() =>
            RunInBackground(TestClosedController, DevicesResources.M_TestingDeviceControllerSettings);

        public ControllerTestResult TestOpenedControllerInBackground() =>
            RunInBackground(TestOpenedController, DevicesResources.M_TestingDeviceControllerSettings);

        public string ObtainDeviceName()
        {
            return SerialCommunication.ObtainDeviceName();
        }

        /// <summary>
        /// The name the meter reports is cut at its first NUL; text after the first space is the
        /// software version.
        /// </summary>
        public virtual DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            return DiscoverByName(() =>
            {
                // A reported "XY-1 2.05\0\0" becomes "XY-1 2.05"; a name with no NUL is used
                // whole.
                string name = ObtainDeviceName();
                int zero = name.IndexOf('\0');
                return zero >= 0 ? name.Substring(0, zero) : name;
            }, ObtainSerialNumber);
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground() =>
            RunInBackground(ObtainDeviceDiscoveryParameters, DevicesResources.M_GettingDeviceAdditionalInformations);

        /// <summary>
        /// Each candidate port is tried with TestClosedController.
        /// </summary>
        public bool AutoDetectSettings(BackgroundWorker worker) => DetectPort(worker, TestClosedController);

        #endregion
    }
}
