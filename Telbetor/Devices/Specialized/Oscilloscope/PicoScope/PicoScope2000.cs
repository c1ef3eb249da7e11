/*
 * Binds functions of the native ps2000 library through platform invoke and keeps the tables that
 * turn driver codes into physical values. Each call takes the short handle returned by OpenUnit,
 * and all but GetTimesAndValues return short. The enums match the driver's parameter widths, and
 * the lists are indexed by enum ordinal or driver code: Range_1V is 6, and InputRanges[6] is 1
 * volt. TimebaseRange holds 24 entries; timebase 3 gives 1024 × 10 ns × 8 / 10 = 8.192 µs per
 * division.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Telbetor.Devices.Specialized.Oscilloscope.PicoScope
{
    /// <summary>
    /// Calls of the PicoScope 2000 series driver (ps2000) used by PicoScopeHidCommunication, with
    /// the range, time-unit and timebase tables the communication converts with.
    /// </summary>
    public static class PicoScope2000
    {
        /// <summary>
        /// The runtime looks up this library name when a method below is first called, not when the
        /// class is loaded, so a missing library shows only at that call.
        /// </summary>
        private const string m_DriverName = "ps2000";

        /// <summary>
        /// Declared order gives 0 for DriverVersion through 7 for KernelDriverVersion; GetUnitInfo
        /// sends the value as its info argument.
        /// </summary>
        public enum DeviceInfoDescription : short
        {
            DriverVersion,
            UsbVersion,
            HardwareVersion,
            Variant,
            SerialNumber,
            CalibrationDate,
            ErrorCode,
            KernelDriverVersion
        }

        public enum Channel : short
        {
            ChannelA,
            ChannelB,
            ChannelC,
            ChannelD,
            External
        }

        /// <summary>
        /// Twelve values, 0 for Range_10MV to 11 for Range_50V, in the same order as InputRanges.
        /// </summary>
        public enum Range : short
        {
            Range_10MV,
            Range_20MV,
            Range_50MV,
            Range_100MV,
            Range_200MV,
            Range_500MV,
            Range_1V,
            Range_2V,
            Range_5V,
            Range_10V,
            Range_20V,
            Range_50V
        }

        /// <summary>
        /// The aliases share values: Inside equals Above (0), and both Enter and None equal Rising
        /// (2), so these names cannot be told apart once converted.
        /// </summary>
        public enum ThresholdDirection : int
        {
            Above,
            Below,
            Rising,
            Falling,
            RisingOrFalling,
            Inside = Above,
            Outside = Below,
            Enter = Rising,
            Exit = Falling,
            EnterOrExit = RisingOrFalling,
            None = Rising
        }

        /// <summary>
        /// Full scale in volts of each Range value, in the same order.
        /// </summary>
        public static readonly List<double> InputRanges = new List<double> { 0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1, 2, 5, 10, 20, 50 };

        /// <summary>
        /// Seconds of one time unit reported by the driver: fs, ps, ns, us, ms, s.
        /// </summary>
        public static readonly List<double> ReportedTimeUnitsRange = new List<double> { 1e-15, 1e-12, 1e-9, 1e-6, 1e-3, 1 };

        /// <summary>
        /// Horizontal scale (seconds per division of ten) of a 1024-sample block for each timebase:
        /// timebase 0 samples every 10 ns and each next timebase doubles the interval.
        /// </summary>
        public static readonly List<double> TimebaseRange = Enumerable.Range(0, 24).Select(timebase => 1024 * 10e-9 * (1 << timebase) / 10).ToList();

        [DllImport(m_DriverName, EntryPoint = "ps2000_open_unit")]
        public static extern short OpenUnit();

        [DllImport(m_DriverName, EntryPoint = "ps2000_close_unit")]
        public static extern short CloseUnit(short handle);

        /// <summary>
        /// CharSet.Ansi makes the marshaller pass the StringBuilder as a buffer of one-byte
        /// characters and copy the written text back into it.
        /// </summary>
        [DllImport(m_DriverName, EntryPoint = "ps2000_get_unit_info", CharSet = CharSet.Ansi)]
        public static extern short GetUnitInfo(short handle, StringBuilder string_, short stringLength, DeviceInfoDescription info);

        [DllImport(m_DriverName, EntryPoint = "ps2000_stop")]
        public static extern short Stop(short handle);

        [DllImport(m_DriverName, EntryPoint = "ps2000_set_channel")]
        public static extern short SetChannel(short handle, Channel channel, short enabled, short dc, Range range);

        [DllImport(m_DriverName, EntryPoint = "ps2000_set_trigger2")]
        public static extern short SetTrigger2(short handle, short source, short level, short direction, float delay, short interval);

        [DllImport(m_DriverName, EntryPoint = "ps2000SetAdvTriggerDelay")]
        public static extern short SetTriggerDelay(short handle, uint delay, float radioFrequency);

        /// <summary>
        /// Each argument is marshalled as the four-byte int that ThresholdDirection is based on.
        /// </summary>
        [DllImport(m_DriverName, EntryPoint = "ps2000SetAdvTriggerChannelDirections")]
        public static extern short SetTriggerChannelDirections(short handle, ThresholdDirection channelA, ThresholdDirection channelB,
            ThresholdDirection channelC, ThresholdDirection channelD, ThresholdDirection external);

        [DllImport(m_DriverName, EntryPoint = "ps2000_get_timebase")]
        public static extern short GetTimebase(short handle, short timebase, int no_of_samples, out int timeIntervalNanoseconds,
            out short timeUnit, short maxPreTriggerSamples, out int maxPostTriggerSamples);

        [DllImport(m_DriverName, EntryPoint = "ps2000_run_block")]
        public static extern short RunBlock(short handle, int no_of_samples, short timebase, short oversample, out int timeIndisposedMs);

        [DllImport(m_DriverName, EntryPoint = "ps2000_ready")]
        public static extern short Isready(short handle);

        /// <summary>
        /// The short and int arrays are blittable, so the marshaller pins them and the driver
        /// writes samples straight into them.
        /// </summary>
        [DllImport(m_DriverName, EntryPoint = "ps2000_get_times_and_values")]
        public static extern int GetTimesAndValues(short handle, int[] times, short[] bufferA, short[] bufferB, short[] bufferC,
            short[] bufferD, out short overflow, short timeUnits, int noOfValues);
    }
}
