/*
 * Stands in for an oscilloscope by telling the operator, through ShowInfo, what to set by hand.
 * The scale, trigger and offset setters format the requested value, append its unit and, for
 * channel settings, add a second line naming the channel. They only read their ref arguments, so
 * callers get back exactly what they passed. The waveform, FFT and RCD getters return new result
 * objects with nothing filled in. ApplySettings always succeeds. Unlike the ohmmeter controllers,
 * access is opened at Initialization.
 */
using System;
using System.Globalization;
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Enums;
using Telbetor.SF;
using Telbetor.UI;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.Oscilloscope.Manual
{
    [ComponentDataStoragePlace("ManualOscilloscopeController")]
    [ComponentDescription(nameof(Resources.CID_ManualOscilloscopeController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Initialization)]
    public class ManualOscilloscopeController : ManualDeviceController<ManualSimpleControllerSettings>, IOscilloscopeFunctionality
    {
        public override bool ApplySettings()
        {
            return true;
        }

        public void SetHorizontalScale(ref double scale)
        {
            // The "0.#####" format keeps at most five decimals and drops trailing zeros, and the
            // current culture picks the decimal separator. For example, 0.0012345678 shows as
            // "0.00123" and 2.5 as "2.5".
            ShowInfo(Resources.M_Oscilloscope_SetHorizontalScale + scale.ToString("0.#####", CultureInfo.CurrentCulture) + " " + Units.Second);
        }

        public void SetVerticalScale(ref double scale, Channels channel)
        {
            ShowInfo(Resources.M_Oscilloscope_SetVerticalScale + scale.ToString("0.#####", CultureInfo.CurrentCulture) + " " + Units.Volt + Environment.NewLine + SetOnCanal(channel));
        }

        public void SetTriggerValue(ref double value, Channels channel)
        {
            ShowInfo(Resources.M_Oscilloscope_SetTriggerValue + value.ToString("0.#####", CultureInfo.CurrentCulture) + " " + Units.Volt + Environment.NewLine + SetOnCanal(channel));
        }

        public void SetWaveFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel)
        {
        }

        public void SetFFtFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel)
        {
        }

        public WaveFormMeasureResult GetWaveForm(Channels channel)
        {
            return new WaveFormMeasureResult();
        }

        public WaveFormMeasureResult GetFFtFormMeasure(Channels channel)
        {
            return new WaveFormMeasureResult();
        }

        public void SetRCDMeasure(ref double VerticalScale)
        {
        }

        public HarmonicsRCDResult GetRCDMeasure()
        {
            return new HarmonicsRCDResult();
        }

        public MeasumerentResult GetMeasumerent()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Concatenating the enum appends its member name to the resource text.
        /// </summary>
        private string SetOnCanal(Channels channel)
        {
            return Resources.M_Oscilloscope_OnCanal + channel;
        }
        
            
        public void SetOffset(ref double offset, Channels channel)
        {
            ShowInfo(Resources.M_Oscilloscope_SetOffset + offset.ToString("0.#####", CultureInfo.CurrentCulture) + " " + Units.Volt + Environment.NewLine + SetOnCanal(channel));
        }
        
        public void SetChannelEnable(Channels channel,bool enable)
        {
            if(enable) ShowInfo( Resources.M_Oscilloscope_EnableChannel);
            else ShowInfo( Resources.M_Oscilloscope_DisableChannel + (int)channel);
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
}
