using System;

namespace Telbetor.Devices.Products.Communication.PQM.Modbus;

/// <summary>
/// Flag bits of the first payload byte of a read-phases request; the reply holds the selected
/// blocks in the order Aggregate, L1, L2, L3, N-PE.
/// </summary>
[Flags]
public enum PhasesConnectorsEnum : byte
{
	L1 = 0x01,
	L2 = 0x02,
	L3 = 0x04,
	NPe = 0x08,
	Aggregate = 0x10
}
