/*
 * Enumerates measurement pair choices; values 1 and 2 have no member.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Enums;

public enum MeasurePair
{
	EVSE_not_used,
	EVSE_L1_PE_N = 3,
	EVSE_L2_PE_N,
	EVSE_L3_PE_N
}
