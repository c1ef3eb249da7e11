/*
 * Drives a PicoScope 2000-series unit through the PicoScope2000 wrapper, keeping the device
 * handle, the chosen timebase and the per-channel input range as shared state across calls. A
 * caller first opens the unit, then sets the vertical and horizontal scales, and can optionally
 * set a trigger before calling GetMeasure. SetHorizontalScale also stores the time unit that
 * GetMeasure uses to turn sample times into seconds, so it should run before a capture. Every
 * request except the scale getters and the conversion helpers first checks that the handle is open
 * and otherwise returns early or reports failure.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Telbetor.Devices.Specialized.Oscilloscope.PicoScope
{
    public class PicoScopeHidCommunication : Telbetor.Devices.Communication.HidCommunicationWithFrameBuilder<PicoScopeFrameBuilder>
    {
        #region INIT
        /// <summary>
        /// The handle is open only while it is positive, and CloseDevice resets it to 0; m_Timebase
        /// is an index into PicoScope2000.TimebaseRange.
        /// </summary>
        private short m_Handler, m_Timebase;
        private int m_MaxSamples;
        /// <summary>
        /// Set by SetHorizontalScale and used as an index into PicoScope2000.ReportedTimeUnitsRange
        /// when converting times.
        /// </summary>
        private short _timeUnit;
        #endregion
        #region REQUEST
        internal Telbetor.Devices.DeviceDiscoveryResult GetDeviceInformations()
        {
            var res = new Telbetor.Devices.DeviceDiscoveryResult();

            // If the unit cannot be opened, only OperationResult is set and the name and serial
            // stay unset.
            if(OpenDevice() == false)
            {
                res.OperationResult = false;
                return res;
            }

            var text = new System.Text.StringBuilder();
            PicoScope2000.GetUnitInfo(
                handle: m_Handler,
                string_: text,
                stringLength: 80,
                info: PicoScope2000.DeviceInfoDescription.Variant);
            // Each field is assigned only when the buffer holds text after the call, so an empty
            // reply leaves that field unset.
            if (text.Length > 0)
                res.DeviceName = text.ToString();

            PicoScope2000.GetUnitInfo(
                handle: m_Handler,
                string_: text,
                stringLength: 80,
                info: PicoScope2000.DeviceInfoDescription.SerialNumber);
            if (text.Length > 0)
                res.SerialNumber = text.ToString();

            res.OperationResult = true;

            return res;
        }

        internal bool OpenDevice()
        {
            // Opening is skipped when a handle already exists, so repeated calls reuse the same
            // unit.
            if (!this.IsOpen())
                m_Handler = PicoScope2000.OpenUnit();
            return this.IsOpen();
        }

        public bool IsOpen()
        {
            return m_Handler > 0;
        }

        internal short StopStreming()
        {
            var status = 0;
            if (!this.IsOpen())
                return (short)-1; //unknown error
            else
            {
                status = PicoScope2000.Stop(m_Handler);
            }
            return (short)status;
        }
        internal bool CloseDevice()
        {
            if (this.IsOpen())
            {
                var resClose = PicoScope2000.CloseUnit(m_Handler);
                // A nonzero CloseUnit result counts as success, and only then is the handle
                // cleared.
                if (resClose!=0)
                {
                    m_Handler = 0;
                    return true;
                }
            }
            return false;
        }

        internal void SetTriggerValue(ref double value, Channels channel)
        {
            if (this.IsOpen() == false)
                return;

            var scale = GetVerticalScale(channel);
            // Converts volts to a signed 16-bit ADC level on the channel's current range, for
            // example 1.0 V on a 5 V range gives 6553.
            short levelValue = (short)(value * 32767 / scale);

            PicoScope2000.SetTrigger2(
                handle:m_Handler, 
                source:(short)((int)channel - 1), 
                level: levelValue, 
                direction:4, 
                delay:0,
                interval:5000);

            PicoScope2000.SetTriggerDelay(
                handle: m_Handler,
                delay: 0,
                radioFrequency: 0);
        }

        internal void SetTriggerType(PicoScope2000.ThresholdDirection thresholdDirection)
        {
            if (this.IsOpen() == false)
                return;

            // The same direction is passed for all five direction arguments.
            PicoScope2000.SetTriggerChannelDirections(
                m_Handler,
                thresholdDirection,
                thresholdDirection,
                thresholdDirection,
                thresholdDirection,
                thresholdDirection);
        }

        internal void SetVerticalScale(ref double scale, Channels channel)
        {
            if (this.IsOpen())
            {
                // Picks the first input range at or above the request, or the largest one when
                // none is large enough.
                var range = GetPicoScope2000RangeFromValue(value: scale);
                // Stores the range index for this channel so that reads and trigger levels use the
                // same full scale.
                _scale[(int)(channel-1)] = (short)range;

                var channel_ = (PicoScope2000.Channel)(short)((short)channel - 1);
                PicoScope2000.SetChannel(
                    handle: m_Handler,
                    channel: channel_,
                    enabled: 1,
                    dc: 1,
                    range: range);
            }
            // The range actually in use is written back to the caller even when the unit is
            // closed.
            scale = this.GetVerticalScale(channel);
        }

        internal double GetVerticalScale(Channels channel)
        {
            // _scale has two entries, so only the first two channel values are valid here.
            return PicoScope2000.InputRanges[_scale[(int)(channel - 1)]];
        }

        internal void SetHorizontalScale(ref double scale)
        {
            int timesOfSamples = 1024;
            short status = 0;
            Int16 timebase = 0;
            short oversample = 1;

            if (this.IsOpen() == false)
                return;

            //detect timebase
            double newScale = scale;
            // Starts from the first timebase at or above the requested scale, falling back to the
            // last one.
            timebase = (short)PicoScope2000.TimebaseRange.FindIndex(x => x >= newScale);
            timebase = timebase >= 0 ? timebase : (short)(PicoScope2000.TimebaseRange.Count - 1);
            do
            {
                status = PicoScope2000.GetTimebase(
                    handle: m_Handler,
                    timebase: timebase,
                    no_of_samples: timesOfSamples,
                    timeIntervalNanoseconds: out _,
                    timeUnit: out _timeUnit,
                    maxPreTriggerSamples: oversample,
                    maxPostTriggerSamples: out m_MaxSamples);
                // While the driver rejects the timebase with status 0, the loop moves to the next
                // index; a call also fills _timeUnit and m_MaxSamples.
                if (status != 1)
                    timebase += 1;
            }
            while (status ==0);

            // The caller gets back the timebase value actually chosen, not the value requested.
            scale = PicoScope2000.TimebaseRange[timebase];
            m_Timebase = timebase;
        }

        internal double GetHorizontalScale()
        {
            return PicoScope2000.TimebaseRange[m_Timebase];
        }

        internal (List<double> amplitude, List<double> Xamplitude) GetMeasure(Channels channels)
        {
            int timesOfSamples = 1024;
            List<double> result = new List<double>();
            List<double> timesInSeconds = new List<double>();
            if (this.IsOpen() == false)
                return (result, timesInSeconds);
            // Four slots exist, but only the first two are filled, matching the two channels read
            // by GetTimesAndValues.
            PicoScopePinnedArray<short>[] pinnedData = new PicoScopePinnedArray<short>[4];
            short overflow;
            // Zero-based index of the channel whose samples are returned.
            var channel_ = (int)channels - 1;


            Int32 timeIndisposedMs;

            PicoScopePinnedArray<int> times = new PicoScopePinnedArray<int>(new int[timesOfSamples]);

            int j;
            for (j = 0; j < 2; j++)
            {
                short[] bufferData = new short[timesOfSamples];
                pinnedData[j] = new PicoScopePinnedArray<short>(bufferData);
            }

            // Start it collecting, then wait for completion
            PicoScope2000.RunBlock(
                handle: m_Handler,
                no_of_samples: timesOfSamples,
                timebase: m_Timebase,
                oversample: 1,
                timeIndisposedMs: out timeIndisposedMs);

            short  ready = 0;
            // Polls the unit every millisecond until a block is ready, with no timeout.
            while (ready == 0)
            {
                ready = PicoScope2000.Isready(this.m_Handler);
                Thread.Sleep(1);
            }
            
            PicoScope2000.GetTimesAndValues(
                m_Handler,
                (int[])times,
                (short[])pinnedData[0],
                (short[])pinnedData[1],
                null,
                null,
                out overflow,
                this._timeUnit,
                timesOfSamples);
            
            // The capture is stopped once data has been copied into the pinned buffers.
            PicoScope2000.Stop(m_Handler);

            // Each sample becomes one volt value and one time in seconds, so both lists hold 1024
            // items.
            for (int i = 0; i < pinnedData[channel_].Target.Length; i++)
            {
                var adc = pinnedData[channel_].Target[i];
                result.Add(AdcToVoltage(adc, range: _scale[channel_]));

                var time = times.Target[i];
                timesInSeconds.Add(this.ReportedTimeToSeconds(time: time));
            }

            return (result, timesInSeconds);
        }

        /// <summary>
        /// this method return time in seconds
        /// </summary> 
        private double ReportedTimeToSeconds(int time)
        {
            // The raw time is multiplied by the unit factor selected during SetHorizontalScale.
            return time * PicoScope2000.ReportedTimeUnitsRange[this._timeUnit];
        }

        private short VoltageToAdc(double voltage)
        {
            // Scales against the smallest input range able to hold the voltage, or the largest
            // range otherwise.
            var supportedRange = GetRangeFromValue(voltage);
            return (short)(voltage * 32767 / supportedRange);
        }
        private double AdcToVoltage(int adcValue, short range)
        {
            // 32767 is full scale, so on a 2 V range an ADC value of 16384 gives about 1.0 V.
            return adcValue * PicoScope2000.InputRanges[range] / 32767;
        }

        private double GetRangeFromValue(double scale)
        {
            // Returns the range value in volts, whereas GetPicoScope2000RangeFromValue returns its
            // index as a Range.
            var index = PicoScope2000.InputRanges.FindIndex(x => x >= scale);
            index = index >= 0 ? index : PicoScope2000.InputRanges.Count - 1;
            return PicoScope2000.InputRanges[index];
        }
        private PicoScope2000.Range GetPicoScope2000RangeFromValue(double value)
        {
            // The index into InputRanges is cast straight to the Range enum.
            var range = (short)PicoScope2000.InputRanges.FindIndex(x => x >= value);
            range = range >= 0 ? range : (short)(PicoScope2000.InputRanges.Count - 1);
            return (PicoScope2000.Range)range;
        }


        /// <summary>
        /// Holds one InputRanges index per channel; both start at 0, the first range, until
        /// SetVerticalScale runs.
        /// </summary>
        short[] _scale = new short[2];
        #endregion
    }
}
