/*
 * SetSignal takes a Signals value, whose default is Off at 0, and GetButtonStatus returns a bool.
 */
namespace Telbetor.Devices.Specialized.SignalTower
{
	public enum LedColors
	{
		White,
		Blue,
		Green,
		Yellow,
		Red
	}
	public enum Signals
	{
		Off,
		RedAlert,
		RedSignal,
		YellowAlert,  
		YellowSignal,  
		GreenSignal  
	}
	public interface ISignalTowerFunctionality
	{
		void SetSignal(Signals Signal);
		bool GetButtonStatus();
		 

	}
}
