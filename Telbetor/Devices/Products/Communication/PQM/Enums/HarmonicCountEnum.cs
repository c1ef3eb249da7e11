/*
 * Harmonic count options whose codes run 50, 65, then 40, not numerically.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Enums;

public enum HarmonicCountEnum
{
	Count50,
	Count65,
	Count40,
	NotDefined = int.MaxValue
}
