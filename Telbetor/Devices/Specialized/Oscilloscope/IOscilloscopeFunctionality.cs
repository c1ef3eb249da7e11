/*
 * Channels values equal channel numbers 1 to 4, so default(Channels), which is 0, matches no
 * member. The interface sets display and trigger parameters and returns waveform, FFT, RCD,
 * measurement and raw display data.
 */
namespace Telbetor.Devices.Specialized.Oscilloscope
{
	public enum Channels
	{
		channel1=1,
		channel2=2,
		channel3=3,
		channel4=4

	}

	public interface IOscilloscopeFunctionality
	{
		/// <summary>
		/// Value arguments go by ref, so an implementation can overwrite the caller's variable.
		/// </summary>
		void SetHorizontalScale(ref double scale);
		void SetVerticalScale(ref double scale, Channels channel);
		void SetOffset(ref double offset, Channels channel);
		void SetChannelEnable(Channels channel, bool enable);
		void SetTriggerValue(ref double value, Channels channel);
		void SetWaveFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel);
		void SetFFtFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel);
		WaveFormMeasureResult GetWaveForm(Channels channel);
		WaveFormMeasureResult GetFFtFormMeasure(Channels channel);
		void SetRCDMeasure(ref double VerticalScale);
		HarmonicsRCDResult GetRCDMeasure();
		MeasumerentResult GetMeasumerent();
		byte[] GetDisplayData();
		void SetProbe(Channels channel, ref double probe);
	}
}
