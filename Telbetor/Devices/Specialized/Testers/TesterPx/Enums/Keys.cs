/*
 * Four tester keys numbered 0 to 3, with RCD_Test_L1 first.
 */
namespace Telbetor.Devices.Specialized.Testers.TesterPx.Enums
{
	public enum Keys
	{
		RCD_Test_L1    =0,
		RCD_Test_L2    =1,
		Function       =2,
		Hold	       =3
	}
}
