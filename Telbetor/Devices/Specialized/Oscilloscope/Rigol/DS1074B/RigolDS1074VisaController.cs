/*
 * Exposes the oscilloscope to the application's controller interfaces by delegating operations to
 * RigolDS1074VisaCommunication, adding connection tests, autodetection, discovery and result
 * scaling. Autodetection walks the VISA resources, writes each candidate into the controller
 * settings and calls TestClosedController, which opens a connection, checks the identity reply and
 * closes it again; TestOpenedController runs the same check on a connection that is already open.
 * The InBackground variants run those calls through BackgroundProcedureController and return the
 * result captured by their lambda. Waveform and FFT reads use data whose source and format are set
 * by the matching Set...Settings call. GetRCDMeasure builds on the FFT path to pick out the
 * offset, the 50 Hz amplitude and the largest other amplitude.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Telbetor.SF;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using System.Globalization;

namespace Telbetor.Devices.Specialized.Oscilloscope.Rigol.DS1074B
{
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.inDeviceInitialiting)]
    [ComponentDataStoragePlace("Rigol")]
    [ComponentDescription("CID_RigolDS1074Controller")]
    public class RigolDS1074VisaController : VisaController<RigolDS1074VisaCommunication, RigolDS1074FrameBuilder>, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, IOscilloscopeFunctionality, IOsciloscopePassFailMaskFunctionality
    {
        public RigolDS1074VisaController() : base()
        {
            SchemaImage = null;
        }

        /// <summary>
        /// Metoda autodetekcji sterownika
        /// </summary>
        /// <param name="worker">Zadanie tła obsługujące autodetekcję</param>
        /// <returns>False - nieudana, True - udana autodetekcja</returns>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool result = true;

            if (result)
            {
                // Lists the VISA instrument resources that match the query pattern. An empty list
                // leaves result false, skips the loop and clears the stored path below.
                string[] port = NationalInstruments.VisaNS.ResourceManager.GetLocalManager().FindResources("(USB)?*INSTR");

                int progress = 1;
                int progressMax = port.Count();
                result = progressMax > 0;

                foreach (var item in port)
                {
                    if (!worker.CancellationPending)
                    {
                        // Progress is the 1-based candidate index as a percentage of the total.
                        // With four resources, the first report is 25% with the text "item,
                        // [1/4]".
                        worker.ReportProgress((progress * 100) / progressMax, item + ", [" + progress + "/" + progressMax + "]");
                        progress++;
                        try
                        {
                            // The candidate is written into the settings before the test runs. A
                            // successful test breaks out of the loop and leaves it there;
                            // failures, exceptions and cancellation all end with the path cleared
                            // below.
                            base.ControllerSettings.VisaIdentityPath = item;
                            result = this.TestClosedController().TestResult;
                            if (result)
                                break;
                        }
                        catch (Exception)
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }
                if (!result)
                    base.ControllerSettings.VisaIdentityPath = string.Empty;

            }
            return result;
        }
        /// <summary>
        /// Metoda testuje urządzenie na zamkniętym sterowniku
        /// </summary>
        /// <returns>Wynik testu</returns>
        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult result = new ControllerTestResult();

            try
            {
                base.InitializeVisaConnection();
                string deviceName = VisaCommunication.ObtainDeviceName();
                // Accepts any identity reply containing this vendor and series prefix; the reply
                // is upper-cased first.
                if (deviceName.ToUpper().Contains("RIGOL TECHNOLOGIES,DS"))
                {
                    result.TestResult = true;
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, deviceName);
                }
                else
                {
                    result.TestResult = false;
                    // Unlike the success message, the failure message is prefixed with the device
                    // name, and its parts are joined without a separating space.
                    result.TestMessage = "[" + Device.Name + "]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + deviceName;
                }
                // Closed here on success; if an exception is thrown it is closed in the catch
                // block.
                base.CloseVisaConnection();
            }
            catch (Exception e)
            {
                base.CloseVisaConnection();
                result.TestResult = false;
                result.TestMessage = "[" + Device.Name + "]" + e.Message;
            }
            return result;
        }
        /// <summary>
        /// Metoda testuje urządzenie na otwartym sterowniku
        /// </summary>
        /// <returns>Wynik testu</returns>
        public ControllerTestResult TestOpenedController()
        {
            ControllerTestResult result = new ControllerTestResult();

            try
            {
                // Works on a connection that is expected to be open already; nothing here opens or
                // closes it, so the connection is left as it was found.
                string deviceName = VisaCommunication.ObtainDeviceName();
                // Same check as for the closed controller; the reply is upper-cased first.
                if (deviceName.ToUpper().Contains("RIGOL TECHNOLOGIES,DS"))
                {
                    result.TestResult = true;
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, deviceName);
                }
                else
                {
                    result.TestResult = false;
                    result.TestMessage = "[" + Device.Name + "]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + deviceName;
                }
            }
            catch (Exception e)
            {

                result.TestResult = false;
                result.TestMessage = "[" + Device.Name + "]" + e.Message;
            }
            return result;
        }

        /// <summary>
        /// Metoda testuje urządzenie na zamkniętym sterowniku w tle
        /// </summary>
        /// <returns>Wynik testu</returns>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            var ret = new ControllerTestResult();
            // The lambda writes the test result into ret and returns null as the procedure's own
            // value. The caller therefore receives whatever ret holds once Run returns.
            this.BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                ret = TestClosedController();
                return null;
            }), Resources.M_TestingDeviceControllerSettings);

            return ret;
        }

        /// <summary>
        /// Metoda testuje urządzenie na otwartym sterowniku w tle        
        /// </summary>
        /// <returns>Wynik testu</returns>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            var ret = new ControllerTestResult();
            this.BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                ret = TestOpenedController();
                return null;
            }), Resources.M_TestingDeviceControllerSettings);
            return ret;
        }

        /// <summary>
        /// Metoda pobiera informację nt. urządzenia
        /// </summary>
        /// <returns>Informacje o urządzenoniu</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            try
            {
                // The identity reply is split on commas. For "A,B,C,D\n", the name is B, the
                // serial is C and the version is D, with its last character removed. A reply with
                // fewer than four fields throws IndexOutOfRangeException, which is caught below
                // and reported as a failed result.
                string[] arrDeviceDiscoveryResult = this.VisaCommunication.ObtainDeviceName().Split(',');

                result.DeviceName = arrDeviceDiscoveryResult[1];
                result.SerialNumber = arrDeviceDiscoveryResult[2];
                result.SoftwareVersion = arrDeviceDiscoveryResult[3];
                result.SoftwareVersion = result.SoftwareVersion.Remove(result.SoftwareVersion.Length - 1);
                result.ErrorMessage = "[" + Device.Name + "]" + Resources.M_OperationComplete;
                result.OperationResult = true;
            }
            catch (Exception exc)
            {
                result.OperationResult = false;
                result.ErrorMessage = "[" + Device.Name + "]" + exc.Message;
            }
            return result;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult ret = new DeviceDiscoveryResult();
            // Uses the same closure pattern as the background test methods, with a discovery
            // status text.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                ret = ObtainDeviceDiscoveryParameters();
                return null;
            }), Resources.M_GettingDeviceAdditionalInformations);

            return ret;
        }

        public string ObtainDeviceName()
        {
            return VisaCommunication.ObtainDeviceName();
        }

        public void SetHorizontalScale(ref double scale)
        {
            VisaCommunication.SetHorizontalScale(ref scale);
        }

        public void SetVerticalScale(ref double scale, Channels channel)
        {
            VisaCommunication.SetVerticalScale(ref scale, channel);
        }

        public void SetTriggerValue(ref double value, Channels channel)
        {
            VisaCommunication.SetTriggerValue(ref value, channel);
        }

        public void SetWaveFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel)
        {
            // Errors are cleared first. Timebase, channel scale and trigger are then set in that
            // order, each ref argument receiving the value read back from the instrument, and the
            // data transfer setup comes last. The FFT variant below differs only in its final
            // call.
            VisaCommunication.ClearAllErrors();
            VisaCommunication.SetHorizontalScale(ref HorizontalScale);
            VisaCommunication.SetVerticalScale(ref VerticalScale, channel);
            VisaCommunication.SetTriggerValue(ref TriggerValue, channel);
            VisaCommunication.SetWaveFormSettings(channel);
        }

        public void SetFFtFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel)
        {
            VisaCommunication.ClearAllErrors();
            VisaCommunication.SetHorizontalScale(ref HorizontalScale);
            VisaCommunication.SetVerticalScale(ref VerticalScale, channel);
            VisaCommunication.SetTriggerValue(ref TriggerValue, channel);
            VisaCommunication.SetFFtFormSettings(channel);
        }

        public WaveFormMeasureResult GetWaveForm(Channels channel)
        {
            WaveFormMeasureResult ret = new WaveFormMeasureResult();
            VisaCommunication.ClearAllErrors();
            // Both scales are read from the instrument, not taken from the caller. The frequency
            // is the reciprocal of ten times the time per division, so 0.001 gives 1 / 0.01 = 100.
            double VerticalCoeficient = VisaCommunication.GetVerticalScale(channel);
            double HorizontalCoeficient = VisaCommunication.GetHorizontalScale();
            ret.Frequency = 1d / (10d * HorizontalCoeficient);
            var values = VisaCommunication.GetMeasure(channel);
            ret.Count = values.Count;
            for (int i = 0; i < ret.Count; i++)
            {
                // Raw samples are scaled as a fraction of 65535 times ten vertical divisions, in
                // place. For example, at a vertical scale of 1, a raw 13107 becomes 13107 / 65535
                // × 1 × 10 = 2.
                values[i] = values[i] / (double)65535 * VerticalCoeficient * 10d;
            }
            ret.AmplitudePeriod = values;
            return ret;
        }

        public WaveFormMeasureResult GetFFtFormMeasure(Channels channel)
        {
            WaveFormMeasureResult ret = new WaveFormMeasureResult();
            VisaCommunication.ClearAllErrors();
            double HorizontalCoeficient = VisaCommunication.GetHorizontalScale(); ;
            // This value is the spacing between FFT bins. With the 0.1 timebase set by
            // SetRCDMeasure, it is 12.5 / (100 × 0.1) = 1.25, so bin 40 corresponds to 50.
            ret.Frequency = 12.5d / (100d * HorizontalCoeficient);
            // The parameterless overload selects no source. It reads whatever source is currently
            // selected, which SetFFtFormSettings sets to the math channel.
            var values = VisaCommunication.GetMeasure();
            ret.Count = values.Count;
            for (int i = 0; i < ret.Count; i++)
            {
                // Raw values become 20 × raw / 65535, so 65535 gives 20 and 32767.5 gives 10.
                values[i] = (double)20 * (values[i] / (double)65535);
            }
            ret.AmplitudePeriod = values;
            return ret;
        }

        public void SetRCDMeasure(ref double VerticalScale)
        {
            // Prepares an FFT of channel 1 with a fixed 0.1 timebase, whose 1.25 bin spacing
            // places bins 38–42 at 47.5–52.5. The trigger level equals the requested vertical
            // scale, and the adjusted vertical scale comes back through the ref.
            double HorizontalScale = 0.1d;
            double TriggerValue = VerticalScale;
            SetFFtFormSettings(ref VerticalScale, ref HorizontalScale, ref TriggerValue, Channels.channel1);
        }

        public HarmonicsRCDResult GetRCDMeasure()
        {
            HarmonicsRCDResult ret = new HarmonicsRCDResult();
            // The list must hold at least 1023 points, or indexing up to bin 1022 below throws
            // ArgumentOutOfRangeException.
            WaveFormMeasureResult measure = GetFFtFormMeasure(Channels.channel1);
            ret.OffsetAmplitude = double.MinValue;
            // The offset is the larger of bins 0 and 1. Every search here starts at
            // double.MinValue, so the first bin examined always replaces it.
            for (int i = 0; i <= 1; i++)
            {
                if (ret.OffsetAmplitude < measure.AmplitudePeriod[i])
                {
                    ret.OffsetAmplitude = measure.AmplitudePeriod[i];
                }
            }
            ret.F50HzAmplitude = double.MinValue;
            // At 1.25 per bin, bins 38–42 span 47.5–52.5.
            for (int i = 38; i <= 42; i++)
            {
                if (ret.F50HzAmplitude < measure.AmplitudePeriod[i])
                {
                    ret.F50HzAmplitude = measure.AmplitudePeriod[i];
                }
            }
            ret.NextBigAmplitude = double.MinValue;
            // The search for the next-biggest amplitude covers bins 2–35 and 45–1022. It skips the
            // 38–42 window and the bins 36–37 and 43–44 on either side of it. The frequency is the
            // bin index times the spacing; the strict comparison keeps the lower bin when
            // amplitudes tie.
            for (int i = 2; i <= 35; i++)
            {
                if (ret.NextBigAmplitude < measure.AmplitudePeriod[i])
                {
                    ret.NextBigAmplitude = measure.AmplitudePeriod[i];
                    ret.NextBigFrequency = measure.Frequency * i;
                }
            }
            for (int i = 45; i <= 1022; i++)
            {
                if (ret.NextBigAmplitude < measure.AmplitudePeriod[i])
                {
                    ret.NextBigAmplitude = measure.AmplitudePeriod[i];
                    ret.NextBigFrequency = measure.Frequency * i;
                }
            }
            return ret;
        }

        public MeasumerentResult GetMeasumerent()
        {
            // Measurements are always taken on channel 1.
            return VisaCommunication.GetMeasumerents(1);
        }

        /// <summary>
        /// The mask members pass straight through to the communication class. Their bool results
        /// report whether the read-back reply matched the requested setting.
        /// </summary>
        public byte[] GetMask()
        {
            return VisaCommunication.GetMask();
        }

        public void SendMask(byte[] mask)
        {
            VisaCommunication.SendMask(mask);
        }

        public bool SetMaksEnable(bool enable)
        {
            return VisaCommunication.MaskEnable(enable);
        }

        public bool SetMaskOperate(bool operate)
        {
            return VisaCommunication.MaskOperate(operate);
        }

        public bool SetChannelForMask(int channel)
        {
            return VisaCommunication.SetChannelForMask(channel);
        }

        public int GetMaskPassedTestCount()
        {
            return VisaCommunication.GetMaskPassed();
        }

        public int GetMaksFailedTestCount()
        {
            return VisaCommunication.GetMaskFailed();
        }

        /// <summary>
        /// This method and the three after it throw NotSupportedException for every call.
        /// </summary>
        public void SetOffset(ref double offset, Channels channel)
        {
            throw new NotSupportedException();
        }

        public void SetChannelEnable(Channels channel, bool enable)
        {
            throw new NotSupportedException();
        }

        public byte[] GetDisplayData()
        {
            throw new NotSupportedException();
        }

        public void SetProbe(Channels channel, ref double probe)
        {
            throw new NotSupportedException();
        }
    }
}
