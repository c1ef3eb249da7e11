/*
 * Drives a USB HID oscilloscope through HidCommunication. Setters pass scale and trigger values by
 * ref to the communication layer, and the getters read samples and the current scales back.
 * GetFFtFormMeasure turns samples into a power spectrum with FftSharp, and GetRCDMeasure scans
 * that spectrum's bins for peaks. OpenAccess opens the device when needed, and CloseAccess stops
 * streaming before closing. The connection tests accept the device only when its name contains
 * "2204". PicoScopePinnedArray keeps an array pinned through a GCHandle until it is disposed or
 * finalized.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using FftSharp;
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using static Telbetor.Devices.Specialized.Oscilloscope.PicoScope.PicoScope2000;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Enums;
using Telbetor.IO.HidCommunication;
using Telbetor.SF;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.Oscilloscope.PicoScope
{
    [ComponentDataStoragePlace("PICOSCOPE")]
    [ComponentDescription(nameof(Resources.CID_PicoScope2000))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeCommunicationWithDevice)]
    public class PicoScopeHidController : HidController<PicoScopeHidCommunication, PicoScopeFrameBuilder>, IDiscoverableDeviceController, IOscilloscopeFunctionality, ISettingsAutodetection, IControllerTestability
    {
        #region I_SettingsAutodetection

        /// <summary>
        /// There is no address scan here: detection succeeds exactly when the closed-controller
        /// test passes with the current settings.
        /// </summary>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            return TestClosedController().TestResult;
        }

        #endregion

        #region I_DiscoverableDeviceController

        /// <summary>
        /// On success, the object returned by GetDeviceInformations is passed back as is. If an
        /// exception is thrown, the initial result gets false and the exception message.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();

            try
            {
                result.OperationResult = true;
                result = HidCommunication.GetDeviceInformations();
            }
            catch (Exception ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            var result = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(
                    () =>
                    {
                        result = ObtainDeviceDiscoveryParameters();
                        return null;
                    }
                    , Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }

        /// <summary>
        /// Queries the device information again for the name. Exceptions propagate to the caller
        /// instead of being caught.
        /// </summary>
        public string ObtainDeviceName()
        {
            return HidCommunication.GetDeviceInformations().DeviceName;
        }

        #endregion

        #region I_ControllerTestability

        public ControllerTestResult TestClosedControllerInBackground()
        {
            var result = new ControllerTestResult();
            BackgroundProcedureController.Run(
                    () =>
                    {
                        result = TestClosedController();
                        return null;
                    }
                    , Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        /// <summary>
        /// Success here is whatever OpenDevice returns. The device is not closed afterwards, and an
        /// exception becomes a failed result carrying its message.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();
            try
            {
                result.TestResult = HidCommunication.OpenDevice();
            }
            catch (Exception ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }

            return result;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            var result = new ControllerTestResult();
            BackgroundProcedureController.Run(
                    () =>
                    {
                        result = TestOpenedController();
                        return null;
                    }
                    , Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        /// <summary>
        /// A connection message is set only on a name match. A mismatch sets TestResult to false
        /// and leaves TestMessage unset.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            var result = new ControllerTestResult();


            try
            {
                result.TestResult = HidCommunication.OpenDevice();
                if (result.TestResult)
                {
                    result.TestResult = HidCommunication.OpenDevice();
                    var deviceName = HidCommunication.GetDeviceInformations().DeviceName;
                    // The name is upper-cased with the current culture before the search, so
                    // letter case in the reported name does not affect the match.
                    if (deviceName.ToUpper(CultureInfo.CurrentCulture).Contains("2204"))
                    {
                        result.TestMessage = $"{Telbetor.Devices.Properties.Resources.M_ConnectionSetWith} {deviceName}";
                    }
                    else
                    {
                        result.TestResult = false;
                    }
                }
            }
            catch (Exception ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }

            // This close sits outside the try, so it runs after success, a name mismatch or a
            // caught exception alike. The device is never left open by this test.
            if (HidCommunication.IsOpen()) HidCommunication.CloseDevice();

            return result;
        }

        #endregion

        #region I_Loggable

        /// <summary>
        /// Streaming is stopped before the device is closed, and only if it is open.
        /// base.CloseAccess runs in every case and supplies the return value.
        /// </summary>
        public override bool CloseAccess(IDeviceControllerUserInterface userInterface)
        {
            if (HidCommunication.IsOpen())
            {
                HidCommunication.StopStreming();
                HidCommunication.CloseDevice();
            } 
            return base.CloseAccess(userInterface);
        }

        /// <summary>
        /// The same interface object is kept as UserInterface and as BackgroundProcedureController.
        /// When the device is already open, the method returns true without reopening it.
        /// </summary>
        public override bool OpenAccess(IDeviceControllerUserInterface userInterface)
        {
            UserInterface = userInterface;
            var result = true;
            BackgroundProcedureController = userInterface;
            // The user interface doubles as the background procedure controller. With a null
            // interface the method ends here without a message.
            if (BackgroundProcedureController == null)
            {
                // The header is empty when no Device is attached, so the message starts with a
                // space.
                var headerMessage = Device == null ? string.Empty : $"[{Device.Name} - {Device.GetControllerName(GetType())} ]:";
                userInterface?.ShowInfo($"{headerMessage} {Resources.M_InvalidUserInterfaceForThisTypeOfDeviceController}", MessageBoxButtonsCross.OK, SystemIconsCross.Information);
                return false;
            }

            // Three open failures are reported to the user with a "[device - controller]" header
            // and give false: FormatException, CannotOpenHidException and
            // HidCommunicationAlreadyOpenException. Any other exception propagates to the caller.
            if (!HidCommunication.IsOpen())
                if (userInterface != null)
                    try
                    {
                        result = HidCommunication.OpenDevice();
                    }
                    catch (FormatException ex)
                    {
                        var headerMessage = Device == null ? string.Empty : $"[{Device.Name} - {Device.GetControllerName(GetType())} ]:";
                        userInterface.ShowInfo($"{headerMessage} {ex.Message}", MessageBoxButtonsCross.OK, SystemIconsCross.Information);
                        result = false;
                    }
                    catch (CannotOpenHidException ex)
                    {
                        var headerMessage = Device == null ? string.Empty : $"[{Device.Name} - {Device.GetControllerName(GetType())} ]:";
                        userInterface.ShowInfo($"{headerMessage} {ex.Message}", MessageBoxButtonsCross.OK, SystemIconsCross.Information);
                        result = false;
                    }
                    catch (HidCommunicationAlreadyOpenException ex)
                    {
                        var headerMessage = Device == null ? string.Empty : $"[{Device.Name} - {Device.GetControllerName(GetType())} ]:";
                        userInterface.ShowInfo($"{headerMessage} {ex.Message}", MessageBoxButtonsCross.OK, SystemIconsCross.Information);
                        result = false;
                    }
                else
                    result = HidCommunication.OpenDevice();
            return result;
        }

        #endregion

        /// <summary>
        /// Frequency is 12.5 / (100 × horizontalScale); a horizontal scale of 0.002 gives 62.5. The
        /// sample rate passed to FrequencyScale is 1 / (x[1] − x[0]), so at least two samples are
        /// needed. For example, a time step of 0.00001 gives 100000.
        /// </summary>
        public WaveFormMeasureResult GetFFtFormMeasure(Channels channel)
        {
            var result = new WaveFormMeasureResult();
            var horizontalScale = HidCommunication.GetHorizontalScale();
            result.Frequency = 12.5 / (100 * horizontalScale);
            var samples = HidCommunication.GetMeasure(Channels.channel1);
            var amplVoltag = samples.amplitude;
            var xamplTime = samples.Xamplitude;
            // The spectrum replaces the raw samples in AmplitudePeriod, so Count and XValues
            // describe frequency bins, not time samples.
            result.AmplitudePeriod = FFT.Power(FFT.Forward(amplVoltag.ToArray())).ToList();
            var freq = FFT.FrequencyScale(result.AmplitudePeriod.Count(), 1 / (xamplTime[1] - xamplTime[0])).ToList();
            result.XValues = freq;
            result.Count = freq.Count;
            return result;
        }

        /// <summary>
        /// Picks peaks from fixed bin ranges of the spectrum. Bins 0–1 give OffsetAmplitude and
        /// bins 38–42 give F50HzAmplitude. Bins 2–35 and 45 to the end give NextBigAmplitude. Bins
        /// 36–37 and 43–44 are skipped by every scan. Fewer than 43 bins raise
        /// ArgumentOutOfRangeException.
        /// </summary>
        public HarmonicsRCDResult GetRCDMeasure()
        {
            var result = new HarmonicsRCDResult();
            var fftResult = GetFFtFormMeasure(Channels.channel1);
            // Starting at double.MinValue means the first bin in range always replaces it. The
            // strict < keeps the earliest bin when values tie.
            result.OffsetAmplitude = double.MinValue;
            for (var i = 0; i <= 1; i++)
                if (result.OffsetAmplitude < fftResult.AmplitudePeriod[i])
                    result.OffsetAmplitude = fftResult.AmplitudePeriod[i];

            result.F50HzAmplitude = double.MinValue;
            for (var i = 38; i <= 42; i++)
                if (result.F50HzAmplitude < fftResult.AmplitudePeriod[i])
                    result.F50HzAmplitude = fftResult.AmplitudePeriod[i];

            result.NextBigAmplitude = double.MinValue;
            for (var i = 2; i <= 35; i++)
                if (result.NextBigAmplitude < fftResult.AmplitudePeriod[i])
                {
                    result.NextBigAmplitude = fftResult.AmplitudePeriod[i];
                    // The frequency is the result's Frequency field times the bin index, not the
                    // FrequencyScale value. With Frequency 62.5, a peak in bin 4 gives 250.
                    result.NextBigFrequency = fftResult.Frequency * i;
                }

            for (var i = 45; i < fftResult.AmplitudePeriod.Count; i++)
                if (result.NextBigAmplitude < fftResult.AmplitudePeriod[i])
                {
                    result.NextBigAmplitude = fftResult.AmplitudePeriod[i];
                    result.NextBigFrequency = fftResult.Frequency * i;
                }

            return result;
        }


        /// <summary>
        /// Frequency is 1 / (10 × horizontalScale); 0.002 gives 50. The lists from GetMeasure are
        /// stored by reference, not copied.
        /// </summary>
        public WaveFormMeasureResult GetWaveForm(Channels channel)
        {
            var result = new WaveFormMeasureResult();
            var verticalScale = HidCommunication.GetVerticalScale(channel);
            var horizontalScale = HidCommunication.GetHorizontalScale();
            result.Frequency = 1 / (10 * horizontalScale);
            var samples = HidCommunication.GetMeasure(channel);
            var amplitude = samples.amplitude;
            var xamplitude = samples.Xamplitude;
            result.Count = amplitude.Count;
            result.AmplitudePeriod = amplitude;
            result.XValues = xamplitude;
            return result;
        }

        public void SetFFtFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel)
        {
            throw new NotImplementedException("SetFFtFormSettings at PicoScopeHidController");
        }

        /// <summary>
        /// The value goes by ref, so the communication layer can change it and the caller sees the
        /// changed value.
        /// </summary>
        public void SetHorizontalScale(ref double scale)
        {
            HidCommunication.SetHorizontalScale(ref scale);
        }

        /// <summary>
        /// A NaN vertical scale becomes 2 before it is sent. The horizontal scale is fixed at
        /// 0.002, which makes a later GetFFtFormMeasure report Frequency 62.5 if the layer keeps
        /// that value. The trigger is fixed at 0.245 on channel 1. Settings are applied in the
        /// order horizontal, vertical, trigger.
        /// </summary>
        public void SetRCDMeasure(ref double verticalScale)
        {
            if (double.IsNaN(verticalScale)) verticalScale = 2;
            double tgrVal;
            double horzScale = 2.0 / 1000;
            tgrVal = 0.245;
            SetHorizontalScale(ref horzScale);
            SetVerticalScale(ref verticalScale, Channels.channel1);
            SetTriggerValue(ref tgrVal, Channels.channel1);
        }

        public void SetTriggerValue(ref double value, Channels channel)
        {
            HidCommunication.SetTriggerValue(ref value, channel);
        }

        public void SetTriggetType(ThresholdDirection triggerType)
        {
            HidCommunication.SetTriggerType(triggerType);
        }

        public void SetVerticalScale(ref double scale, Channels channel)
        {
            HidCommunication.SetVerticalScale(ref scale, channel);
        }

        /// <summary>
        /// Settings are sent in the order vertical, horizontal, trigger. Each value is passed by
        /// ref, so the caller sees any value the layer changes.
        /// </summary>
        public void SetWaveFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel)
        {
            HidCommunication.SetVerticalScale(ref VerticalScale, channel);
            HidCommunication.SetHorizontalScale(ref HorizontalScale);
            HidCommunication.SetTriggerValue(ref TriggerValue, channel);
        }
        
        public MeasumerentResult GetMeasumerent()
        {
            throw new NotImplementedException();
        }
        
        public void SetOffset(ref double offset, Channels channel)
        {
        }
        
        public void SetChannelEnable(Channels channel,bool enable)
        {
        }
        
        public byte[] GetDisplayData()
        {
            throw new NotImplementedException();
        }
        
        public void SetProbe(Channels channel, ref double probe)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Pins an array so the garbage collector cannot move it while its address is in use. Target
    /// and the implicit conversion return the pinned array, and the conversion returns null for a
    /// null wrapper. Reading Target after disposal throws InvalidOperationException, because the
    /// handle has been freed.
    /// </summary>
    public class PicoScopePinnedArray<T> : IDisposable
    {
        private GCHandle _pinnedHandle;
        private bool _disposed;


        /// <summary>
        /// Creates a new array of default values. A negative size throws OverflowException.
        /// </summary>
        public PicoScopePinnedArray(int arraySize) : this(new T[arraySize])
        {
        }

        public PicoScopePinnedArray(T[] array)
        {
            // Pinning fails with ArgumentException for element types that are not blittable, such
            // as reference types.
            _pinnedHandle = GCHandle.Alloc(array, GCHandleType.Pinned);
        }

        ~PicoScopePinnedArray()
        {
            // The finalizer frees the handle even when Dispose was never called, so the array does
            // not stay pinned forever.
            Dispose(false);
        }

        public T[] Target => (T[])_pinnedHandle.Target;

        public static implicit operator T[](PicoScopePinnedArray<T> a)
        {
            return a == null ? null : (T[])a._pinnedHandle.Target;
        }

        public void Dispose()
        {
            Dispose(true);
            // The handle is already freed, so the finalizer no longer needs to run.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls safe; without it, a second Free would throw on
            // the freed handle.
            if (_disposed)
                return;
            _disposed = true;
            _pinnedHandle.Free();
        }
    }
}
