/*
 * Mask data moves as raw byte arrays, setters return a bool, and passed and failed test counts
 * come back as ints.
 */
namespace Telbetor.Devices.Specialized.Oscilloscope
{
	public interface IOsciloscopePassFailMaskFunctionality
	{
		byte[] GetMask();
		void SendMask(byte[] mask);
		bool SetMaksEnable(bool enable);
		bool SetMaskOperate(bool operate);  // Start - true, Stop - false
		bool SetChannelForMask(int channel);
		int GetMaskPassedTestCount();
		int GetMaksFailedTestCount();

	}

  

}
