/*
 * A ushort-backed mode with a single Default value of zero.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540PV.Enums;

public enum ModeIscUoc
	: ushort
{
	Default = 0
}
