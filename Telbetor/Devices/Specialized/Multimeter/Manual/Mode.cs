/*
 * Measurement modes numbered from 0; None is first, so default(Mode) is None.
 */
namespace Telbetor.Devices.Specialized.Multimeter.Manual
{
	internal enum Mode
	{
		None ,
		VAC ,
		VDC ,
		IAC ,
		IDC ,
		OHMS 
	}
}
