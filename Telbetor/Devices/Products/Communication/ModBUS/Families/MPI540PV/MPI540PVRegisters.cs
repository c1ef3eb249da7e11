/*
 * Register addresses for PV readings, spaced four apart from 4100.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540PV;

public enum MPI540PVRegisters
{
	VoltageAC = 0x1004, // 4100
	VoltageDC = 4104,
	CurrentDC = 4108
}
