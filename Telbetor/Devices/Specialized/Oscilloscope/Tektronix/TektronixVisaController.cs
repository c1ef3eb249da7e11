using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Telbetor.Devices.Specialized.Oscilloscope.Tektronix
{
    /// <summary>
    /// Represents VISA controller for test device(oscilloscope).
    /// </summary>
    [ComponentDataStoragePlace("Tektronix")]
    [ComponentDescription("CID_TektronixController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Both)]
    public class TektronixVisaController : VisaController<TektronixVisaCommunication, TektronixFrameBuilder>, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, IOscilloscopeFunctionality
    {
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        public TektronixVisaController()
        {
            // No schema picture exists for this controller.
            SchemaImage = null;
        }

        /// <summary>
        /// Autodetect and store controller settings
        /// </summary>
        /// <param name="worker">Reference to <see cref="BackgroundWorker"/> to report progress<br/>Can be null</param>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool result = true;
            if (result)
            {
                // Only USB instruments are searched; resources are tried in turn and the first
                // that identifies as a Tektronix TDS wins.
                var devices = NationalInstruments.VisaNS.ResourceManager.GetLocalManager().FindResources("(USB)?*INSTR");
                int step = 1;
                int count = devices.Count();
                result = count > 0;

                foreach (string device in devices)
                {
                    if (worker == null || worker.CancellationPending == false)
                    {
                        // Progress runs from 100/count up to 100 percent, e.g. 2 of 4 gives 50.
                        worker?.ReportProgress((step * 100) / count, device + ", [" + step + "/" + count + "]");
                        step++;
                        try
                        {
                            // The settings are overwritten for every candidate, so a failed or
                            // cancelled search must clear them afterwards.
                            ControllerSettings.VisaIdentityPath = device;
                            result = TestClosedController().TestResult;
                            if (result)
                            {
                                break;
                            }
                        }
                        catch (Exception ex) { result = false; }
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }

                // An empty path marks that no instrument was found, so a stale candidate path is
                // never kept.
                if (result == false) { ControllerSettings.VisaIdentityPath = string.Empty; }
            }
            return result;
        }

        /// <summary>
        /// Test if controller with stored settings can establish communication with device
        /// provided that controller connection is closed
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult result = new ControllerTestResult();
            try
            {
                InitializeVisaConnection();
                string deviceName = VisaCommunication.ObtainDeviceName();

                // Only an identity reply containing "TEKTRONIX,TDS" passes; any other instrument
                // fails the test even when it answers.
                if (deviceName.Contains("TEKTRONIX,TDS"))
                {
                    result.TestResult = true;
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, deviceName);
                }
                else
                {
                    result.TestResult = false;
                    result.TestMessage = "[" + Device.Name + "]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + deviceName;
                }

                // Runs only on success; if an exception is thrown the connection is closed in
                // the catch block.
                CloseVisaConnection();
            }
            catch (Exception ex)
            {
                try { CloseVisaConnection(); } catch (Exception) { }
                result.TestResult = false;
                result.TestMessage = "[" + Device.Name + "]" + ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Test if controller with stored settings can establish communication with device
        /// provided that controller connection is opened
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            ControllerTestResult result = new ControllerTestResult();
            try
            {
                string deviceName = VisaCommunication.ObtainDeviceName();

                if (deviceName.Contains("TEKTRONIX,TDS"))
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
            catch (Exception ex)
            {
                result.TestResult = false;
				result.TestMessage = "[" + Device.Name + "]" + ex.Message;
			}
            return result;
        }

        /// <summary>
        /// Test if controller with stored settings can establish communication with device
        /// procedure is to be performed in background and controller connection is expected to be closed
        /// </summary>
        public ControllerTestResult TestClosedControllerInBackground()
        {
			ControllerTestResult result = new ControllerTestResult();
			// The lambda writes the result back, so the value returned is the one the background
			// run produced.
			BackgroundProcedureController.Run(() => { result = TestClosedController(); return null; }, Resources.M_TestingDeviceControllerSettings);
            return result;
		}

        /// <summary>
        /// Test if controller with stored settings can establish communication with device
        /// procedure is to be performed in background and controller connection is expected to be opened
        /// </summary>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
			ControllerTestResult result = new ControllerTestResult();
			BackgroundProcedureController.Run(() => { result = TestOpenedController(); return null; }, Resources.M_TestingDeviceControllerSettings);
            return result;
		}

        /// <summary>
        /// Get parameters of device by controller
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {		
			DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            try
            {
                string deviceName = VisaCommunication.ObtainDeviceName();
                // Fixed offsets into the identity string assume a fixed layout: name in the first
                // 19 characters, serial at 20 to 26, version from 28; a shorter reply throws and
                // is reported as failure.
                result.DeviceName = deviceName.Remove(19);
                result.SerialNumber = deviceName.Remove(0, 20).Remove(7);
                result.SoftwareVersion = deviceName.Remove(0, 28);
                // Drops the trailing terminator from the version text.
                result.SoftwareVersion = result.SoftwareVersion.Remove(result.SoftwareVersion.Length - 1);
                result.ErrorMessage = "[" + Device.Name + "]" + Resources.M_OperationComplete;
                result.OperationResult = true;
            }
            catch (Exception ex)
            {
				result.OperationResult = false;
				result.ErrorMessage = "[" + Device.Name + "]" + ex.Message;
			}
            return result;
        }

        /// <summary>
        /// Get parameters of device in background by controller
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
		    DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            BackgroundProcedureController.Run(() => { result = ObtainDeviceDiscoveryParameters(); return null; }, Resources.M_GettingDeviceAdditionalInformations);
            return result;
		}

        /// <summary>
        /// Get the device name from *IDN? report
        /// </summary>
        public string ObtainDeviceName()
        {
            return VisaCommunication.ObtainDeviceName();
        }

        /// <summary>
        /// Sets horizontal scale
        /// </summary>
        /// <param name="scale">Horizontal scale</param>
        public void SetHorizontalScale(ref double scale)
        {
            VisaCommunication.SetHorizontalScale(ref scale);
        }

        /// <summary>
        /// Sets vertical scale
        /// </summary>
        /// <param name="scale">Vertical scale</param>
        public void SetVerticalScale(ref double scale, Channels channel)
        {
            VisaCommunication.SetVerticalScale(ref scale, channel);
        }

        /// <summary>
        /// Sets trigger value
        /// </summary>
        /// <param name="value">Trigger value</param>
        /// <param name="channel">Channel for triggerring</param>
        public void SetTriggerValue(ref double value, Channels channel)
        {
            VisaCommunication.SetTriggerValue(ref value, channel);
        }

        /// <summary>
        /// Sets scan mode for waveform and choose measure channel
        /// </summary>
        /// <param name="VerticalScale">Scale for channel</param>
        /// <param name="HorizontalScale">Horizontal scale</param>
        /// <param name="TriggerValue">Trigger value</param>
        /// <param name="channel">Target channel</param>
        public void SetWaveFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel)
        {
            // Errors are cleared first so an old error cannot mix with the setup that follows;
            // scale comes before trigger so the level is set on the final scale.
            VisaCommunication.ClearAllErrors();
            VisaCommunication.SetHorizontalScale(ref HorizontalScale);
            VisaCommunication.SetVerticalScale(ref VerticalScale, channel);
            VisaCommunication.SetTriggerValue(ref TriggerValue, channel);
            VisaCommunication.SetWaveFormSettings(channel);
        }

        /// <summary>
        /// Sets scan mode for FFt and choose measure channel
        /// </summary>
        /// <param name="VerticalScale">Scale for channel</param>
        /// <param name="HorizontalScale">Horizontal scale</param>
        /// <param name="TriggerValue">Trigger value</param>
        /// <param name="channel">Target channel</param>
        public void SetFFtFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel)
        {
            VisaCommunication.ClearAllErrors();
            VisaCommunication.SetHorizontalScale(ref HorizontalScale);
            VisaCommunication.SetVerticalScale(ref VerticalScale, channel);
            VisaCommunication.SetTriggerValue(ref TriggerValue, channel);
            VisaCommunication.SetFFtFormSettings(channel);
        }

        /// <summary>
        /// Gets collections from oscilloscope
        /// </summary>
        /// <returns>Frequency and amplitude for each point</returns>
        public WaveFormMeasureResult GetWaveForm(Channels channel)
        {
            WaveFormMeasureResult result = new WaveFormMeasureResult();
            VisaCommunication.ClearAllErrors();
            double Hscale;
            double Vscale = VisaCommunication.GetVerticalScale(channel);
            Hscale = VisaCommunication.GetHorizontalScale();
            // With 10 horizontal divisions, 1/(10 * Hscale) is the inverse of the screen width,
            // e.g. 0.1 s/div gives 1 Hz.
            result.Frequency = 1 / (10 * Hscale);
            var rawData = VisaCommunication.GetMeasure(channel);
            result.Count = rawData.Count;

            for (int i = 0; i < result.Count; i++)
            {
                // The raw 16-bit value over 65535 is a fraction of full scale, times 10 divisions
                // times the volts per division, e.g. 32767 at 0.5 V/div gives about 2.5 V.
                rawData[i] = (rawData[i] / 65535.0) * Vscale * 10;
            }
            result.AmplitudePeriod = rawData;
            return result;
        }

        /// <summary>
        /// Gets measures
        /// </summary>
        /// <param name="channel">Target channel</param>
        /// <returns>Measured parameters in list of doubles</returns>
        public WaveFormMeasureResult GetFFtFormMeasure(Channels channel)
        {
            WaveFormMeasureResult result = new WaveFormMeasureResult();
            VisaCommunication.ClearAllErrors();
            double Hscale = VisaCommunication.GetHorizontalScale();
            // Sets the frequency step per FFT point, e.g. 0.1 s/div gives 12.5/10 = 1.25 Hz per
            // index.
            result.Frequency = 12.5 / (100 * Hscale);
            var rawData = VisaCommunication.GetMeasure();
            result.Count = rawData.Count;

            for (int i = 0; i < result.Count; i++)
            {
                // Raw values are scaled onto 0..20 with no vertical scale; units follow the
                // instrument's FFT output.
                rawData[i] = 20.0 * (rawData[i] / 65535.0);
            }

            result.AmplitudePeriod = rawData;
            return result;
        }

        /// <summary>
        /// Sets measuring for tester RCD
        /// </summary>
        /// <param name="VerticalScale">Scale for channel</param>
        public void SetRCDMeasure(ref double VerticalScale)
        {
            // At 0.1 s/div the FFT step is 1.25 Hz, so the fixed index windows in GetRCDMeasure
            // match frequencies.
            double HorizontalScale = 0.1;
            // Trigger level is the same number as the vertical scale.
            double TriggerValue = VerticalScale;
            SetFFtFormSettings(ref VerticalScale, ref HorizontalScale, ref TriggerValue, Channels.channel1);
        }

        /// <summary>
        /// Gets results for tester RCD
        /// </summary>
        /// <returns>Results in class</returns>
        public HarmonicsRCDResult GetRCDMeasure()
        {
            HarmonicsRCDResult result = new HarmonicsRCDResult();
            WaveFormMeasureResult waveform = GetFFtFormMeasure(Channels.channel1);

            // Indices 0 and 1 (0 Hz and 1.25 Hz) give the DC component.
            result.OffsetAmplitude = double.MinValue;
            for (int i = 0; i <= 1; i++)
            {
                if (result.OffsetAmplitude < waveform.AmplitudePeriod[i])
                {
                    result.OffsetAmplitude = waveform.AmplitudePeriod[i];
                }
            }

            result.F50HzAmplitude = double.MinValue;
            // Indices 38 to 42 cover 47.5 to 52.5 Hz around the 50 Hz line.
            for (int i = 38; i <= 42; i++)
            {
                if (result.F50HzAmplitude < waveform.AmplitudePeriod[i])
                {
                    result.F50HzAmplitude = waveform.AmplitudePeriod[i];
                }
            }

            result.NextBigAmplitude = double.MinValue;
            // Largest other peak below the 50 Hz window, indices 2 to 35 (2.5 to 43.75 Hz).
            for (int i = 2; i <= 35; i++)
            {
                if (result.NextBigAmplitude < waveform.AmplitudePeriod[i])
                {
                    result.NextBigAmplitude = waveform.AmplitudePeriod[i];
                    result.NextBigFrequency = waveform.Frequency * i;
                }
            }

            // Continues above the window from index 45 (56.25 Hz); a read with fewer than 1023
            // points throws here.
            for (int i = 45; i <= 1022; i++)
            {
                if (result.NextBigAmplitude < waveform.AmplitudePeriod[i])
                {
                    result.NextBigAmplitude = waveform.AmplitudePeriod[i];
                    result.NextBigFrequency = waveform.Frequency * i;
                }
            }
            return result;
        }

        public MeasumerentResult GetMeasumerent()
        {
            throw new System.NotImplementedException();
        }

        public void SetOffset(ref double offset, Channels channel)
        {
            VisaCommunication.SetOffset(ref offset, channel);
        }

        public void SetChannelEnable(Channels channel, bool enable)
        {
            VisaCommunication.SetChannelEnable(channel, enable);
        }

        public void SetProbe(Channels channel, ref double probe)
        {
            throw new System.NotImplementedException();
        }

        public byte[] GetDisplayData()
        {
            throw new System.NotImplementedException();
        }
    }
}
