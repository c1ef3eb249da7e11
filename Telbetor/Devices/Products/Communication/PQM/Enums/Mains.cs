/*
 * Mains configurations numbered from 1, so the default value 0 has no named member.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Enums;

public enum Mains
{
	SinglePhase = 1,
	SplitPhases,
	WyeN,
	Delta,
	Wye,
	DeltaAron,
	WyeAron,
	WyeWithoutUL2,
	OpenDelta,
	Transducer4P,
	Transducer3P,
	Transducer2PT,
	HighLegDelta,
	SinglePhaseDC,
	DeltaDC
}
