/*
 * Phase connectors L1 to L3 plus LNPe, numbered 0 to 3.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Enums;

public enum PhaseConnectorsEnum
{
	L1,
	L2,
	L3,
	LNPe
}
