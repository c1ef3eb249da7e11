/*
 * Wraps the MRU200 family's serial exchanges in public controller calls. Plain measurements return
 * a double that stays NaN, or a freshly built container, when the background procedure assigns
 * nothing. CheckSupply combines the battery coefficient pair from LoadCoeffcients with the raw
 * reading from GetSupplyVoltageBit. GetSupplyVoltageBit steers a channel and then takes two
 * integrator readings. TestClosedController opens the configured port and checks the reported
 * name. It then closes the port and records the port's busy state from the outcome.
 */
using System;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    /// <summary>
    /// Each public operation here runs its serial exchange through
    /// BackgroundProcedureController.Run and copies the result out of the closure once Run returns.
    /// </summary>
    public abstract class MRU200SerialController<TSerialPortCommunication, TFrameBuilder> : FSDeviceSerialController<TSerialPortCommunication, TFrameBuilder>,
        IControllerTestability,
        ISettingsAutodetection,
        IDiscoverableDeviceController
        where TFrameBuilder : MRU200FrameBuilder,
        new()
        where TSerialPortCommunication : MRU200SerialPortCommunication<TFrameBuilder>,
        new()
    {
        /// <summary>
        /// Index of the battery coefficient pair read by LoadCoeffcients in CheckSupply.
        /// </summary>
        public override UInt16 CoeffBatteryIndex
        {
            get
            {
                return 118;
            }
        }

        /// <summary>
        /// The mode enum is cast to Byte, so only its low byte reaches the meter.
        /// GetSupplyVoltageBit uses this method with counts 0x01 and 0x0c.
        /// </summary>
        public Double MeasureIntegrator(IntegrationModeEnum mode, Byte count)
        {
            // NaN stays the result if the procedure never assigns it.
            Double measureResult = Double.NaN;
            // Every method here builds the same label for Run: the operating resource text, " : ",
            // and this controller's name.
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                // No cast is needed, unlike the sibling families. The generic constraint already
                // types SerialCommunication as MRU200SerialPortCommunication, so its members are
                // reachable directly.
                measureResult = this.SerialCommunication.MeasureIntegrator((Byte)mode, count);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        /// <summary>
        /// Nothing is read back. Voltage and current go through as Single, and the mode is narrowed
        /// to a byte like the other enum arguments.
        /// </summary>
        public void SterringGenerator(Single voltage, Single current, GenerationModesEnum mode)
        {
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                this.SerialCommunication.SterringGenerator(voltage, current, (Byte)mode);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// This overload takes raw range and ramp values and reports two numbers through out
        /// parameters. The other MeasureImpact overload takes a frequency and rise time and returns
        /// a container.
        /// </summary>
        public void MeasureImpact(Byte range, Single rising, Single falling, Single soft, out Double offset, out Double resistance)
        {
            // Out parameters cannot be captured by a lambda, so locals carry the values out and
            // are copied after Run.
            var localOffset = Double.NaN;
            var localResistance = Double.NaN;
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                this.SerialCommunication.MeasureImpact(range, rising, falling, soft, out localOffset, out localResistance);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            // The copy happens only after Run returns. An exchange that never set them leaves both
            // offset and resistance as NaN.
            offset = localOffset;
            resistance = localResistance;
        }

        /// <summary>
        /// Both the channel mask and the RMS mode are narrowed to bytes before sending.
        /// </summary>
        public Double MeasureAdcInternal(AdcChannelsEnum adcChannelMask, RmsModesEnum mode)
        {
            Double measureResult = Double.NaN;
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.MeasureAdcInternal((Byte)adcChannelMask, (Byte)mode);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        public AutoZeroMeasureContainter AutoZero()
        {
            // If the background procedure does not assign a result, the caller gets this fresh
            // container rather than null.
            AutoZeroMeasureContainter measureResult = new AutoZeroMeasureContainter();
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.MeasureAutoZero();
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        /// <summary>
        /// Here the enums and the auto-zero value are passed to the communication layer as they
        /// are, not narrowed to bytes. Any encoding is left to that layer.
        /// </summary>
        public Re2PMeasureContainter MeasureRe2P(FrequencyEnum frequency, Double autoZeroValue, Boolean autoZeroEnable)
        {
            Re2PMeasureContainter measureResult = new Re2PMeasureContainter();
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.MeasureRe2P(frequency, autoZeroValue, autoZeroEnable);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        public PreMeasureContainter PreMeasureRe3P()
        {
            PreMeasureContainter measureResult = new PreMeasureContainter();
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.PreMasureRe3P();
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        /// <summary>
        /// Same pattern as MeasureRe4P: frequency and voltage selection go through unchanged, and a
        /// new empty container is the fallback.
        /// </summary>
        public Re3PMeasureContainter MeasureRe3P(FrequencyEnum frequency, VoltateEnum voltage)
        {
            Re3PMeasureContainter measureResult = new Re3PMeasureContainter();
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.MeasureRe3P(frequency, voltage);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        public Re4PMeasureContainter MeasureRe4P(FrequencyEnum frequency, VoltateEnum voltage)
        {
            Re4PMeasureContainter measureResult = new Re4PMeasureContainter();
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.MeasureRe4P(frequency, voltage);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        /// <summary>
        /// Maps to MeasureRe3PClamps on the communication layer, with the clamp calibration value
        /// passed through unchanged.
        /// </summary>
        public Re3PClampsMeasureContainter MeasureRe3PC(FrequencyEnum frequency, VoltateEnum voltage, Double clampsCalibration)
        {
            Re3PClampsMeasureContainter measureResult = new Re3PClampsMeasureContainter();
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.MeasureRe3PClamps(frequency, voltage, clampsCalibration);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        public Re2ClampsMeasureContainter MeasureRe2C(FrequencyEnum frequency, Double clampsCalibration)
        {
            Re2ClampsMeasureContainter measureResult = new Re2ClampsMeasureContainter();
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.MeasureRe2C(frequency, clampsCalibration);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        /// <summary>
        /// The length is forwarded as a signed Int32 with no range check here.
        /// </summary>
        public ResistivityMeasureContainter MeasureResistivity(FrequencyEnum frequency, Int32 length)
        {
            ResistivityMeasureContainter measureResult = new ResistivityMeasureContainter();
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.MeasureResistivity(frequency, length);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        public ImpactMeasureContainter MeasureImpact(FrequencyEnum frequency, RiseTimeEnum time)
        {
            ImpactMeasureContainter measureResult = new ImpactMeasureContainter();
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.MeasureImpact(frequency, time);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        public CurrentMeasureContainter MeasureCurrent(FrequencyEnum frequency, ClampTypesEnum clampTypes)
        {
            CurrentMeasureContainter measureResult = new CurrentMeasureContainter();
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.MeasureCurrent(frequency, clampTypes);
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        /// <summary>
        /// Returns NaN unless the exchange assigns a value, like the other double-valued
        /// measurements.
        /// </summary>
        public Double ClampsCalibration()
        {
            Double measureResult = Double.NaN;
            BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
            {
                measureResult = this.SerialCommunication.ClampsCalibration();
                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

        /// <summary>
        /// The order matters: the channels are powered first, and the first integrator reading is
        /// discarded because the meter reports an error on it; only the second call with count 0x0c
        /// returns the battery reading.
        /// </summary>
        public override Double GetSupplyVoltageBit()
        {
            // włączenie zasilania torów pradowo-napięciowych
            SterringMeasureChannel(0x17, 0x08, 0x00);
            // pozorny pomiar napięcia baterii, będzie zgłoszony błąd - brak sterowania
            MeasureIntegrator(IntegrationModeEnum.NORM_50_HZ, 0x01);
            // pomiar napięcia baterii
            return MeasureIntegrator(IntegrationModeEnum.NORM_50_HZ, 0x0c);
        }

        /// <summary>
        /// CoeffBatteryIndex is a property, so it is copied into a local before being passed by
        /// ref. LoadCoeffcients may change that local, but the property keeps returning 118.
        /// </summary>
        public override CheckSupplyResult CheckSupply()
        {
            Double supplyVoltage = double.NaN;
            UInt16 localCoeffBatteryIndex = CoeffBatteryIndex;
            Single localCoeffBatteryA;
            Single localCoeffBatteryB;

            // Both coefficients arrive as out values. The check below relies on NaN to mean they
            // could not be loaded.
            LoadCoeffcients(ref localCoeffBatteryIndex, out localCoeffBatteryA, out localCoeffBatteryB);

            // Missing coefficients, or an A of exactly 1, are treated as not calibrated, and no
            // battery measurement is sent to the meter.
            if (Single.IsNaN(localCoeffBatteryA) || Single.IsNaN(localCoeffBatteryB) || localCoeffBatteryA == 1)
            {
                // The minimal, warning and maximal limits are passed unchanged in every result.
                // Only the last argument, the measured voltage, differs between the three returns.
                return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, Double.NaN);
            }

            // Linear scaling of the raw reading. Example: A = 0.01 and B = 100 with a raw 900
            // gives 0.01 * 800 = 8.0 V.
            supplyVoltage = localCoeffBatteryA * (GetSupplyVoltageBit() - localCoeffBatteryB);
            // A result outside 3 to 12 V is reported as NaN, not as a voltage.
            if (supplyVoltage < 3 || supplyVoltage > 12)
            {
                // The bounds are inclusive, so exactly 3.0 or 12.0 V is accepted. With A = 0.01
                // and B = 100, a raw reading of 1500 gives 0.01 * 1400 = 14 V, which is reported
                // as NaN.
                return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, Double.NaN);
            }

            // A NaN raw reading makes both comparisons false, so it arrives here and is still
            // returned as NaN.
            return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, supplyVoltage);
        }
        /// <summary>
        /// Opens the configured port, asks the meter for its name and accepts it only if the name,
        /// with hyphens removed, contains MRU or GMG; an empty name fails the test.
        /// </summary>
        public override ControllerTestResult TestClosedController()
        {
            var result = new ControllerTestResult();
            try
            {
                // deviceType is computed but not used below; the name check runs against fixed
                // strings.
                var deviceType = this.Device.Name;
                if (deviceType.Contains("-"))
                {
                    deviceType = deviceType.Replace("-", string.Empty);
                }

                // The port name comes from the controller settings before initialisation, so the
                // test always probes the configured port rather than the last one used.
                this.SerialPort.PortName = this.ControllerSettings.PortName;
                // The port must open before anything is requested. If initialisation fails, no
                // name is read and the message stays unset.
                result.TestResult = this.InitializeSerialPort();
                if (result.TestResult)
                {
                    string deviceName = this.SerialCommunication.ObtainDeviceName();
                    if (deviceName.Length > 0)
                    {
                        // Only the copy used for matching loses its hyphens. For example,
                        // "MRU-200" becomes "MRU200" and matches "MRU", while the message keeps
                        // the name as reported.
                        string compareDeviceName = deviceName;
                        if (deviceName.Contains("-"))
                        {
                            compareDeviceName = compareDeviceName.Replace("-", string.Empty);
                        }

                        if (compareDeviceName.Contains("MRU") || compareDeviceName.Contains("GMG"))
                        {
                            result.TestMessage = $"{Resources.M_ConnectionSetWith} {deviceName}";
                        }
                        else
                        {
                            // A name that matches neither MRU nor GMG fails the test without
                            // setting a message.
                            result.TestResult = false;
                        }
                    }
                    else
                    {
                        result.TestResult = false;
                    }
                }
            }
            catch (AnswerIncorrectException ex)
            {
                // Only these four exception types become a failed result carrying the exception's
                // message. Any other exception leaves the method without reaching the close and
                // busy-port steps below.
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            catch (NoResponseException ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            catch (PortOperationException ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            catch (ArgumentNullException ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            // The port is closed on every path that reaches here, so a test never leaves it open.
            if (this.SerialPort.IsOpen)
            {
                this.SerialPort.Close();
            }

            // Records the port as busy or free for this device according to the test result.
            this.SerialPort.SetBusyPortName(Device.Name, this.SerialPort.PortName, result.TestResult);
            return result;
        }
    }
}
