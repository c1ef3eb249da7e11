/*
 * Clamp types; each A-suffixed member equals its base plus 16, e.g. C4 2, C4A 18.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Enums;

public enum ClampsTypeEnum
{
	NoClamps,
	F1,
	C4,
	C5,
	C6,
	C7,
	FSx,
	FSXx,
	Fx6,
	Fx1,
	AUTO = 16,
	FXA,
	C4A,
	C5A,
	C6A,
	C7A,
	FSxA,
	FSXxA,
	FxA6,
	FxA1,
	CurrentCalculated = byte.MaxValue
}
