/*
 * Explicit values 0 to 2 are given to Rcont, then RIso500V, then Riso1000V.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;
public enum MeasureType
{
	Rcont = 0,
	RIso500V = 1,
	Riso1000V = 2
}
