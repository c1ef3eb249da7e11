namespace Telbetor.Devices.Specialized.Testers.TesterPx.Enums
{
	/// <summary>
	/// Release is 3, after the press kinds.
	/// </summary>
	public enum KeyAction
	{
		ShortPress       =0,        // Short press
		LongPress        =1,        // Long press
		PermanentlyPress =2,		// Constant press
		Release	        =3
	}
}
