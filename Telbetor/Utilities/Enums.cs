/*
 * Declares unit prefixes, measurement units, a bool-returning delegate and byte-order options.
 */
using Telbetor.Enums;

namespace Telbetor.Utilities;

/// <summary>
/// Ordered smallest to largest, so none sits at ordinal 4 between mili and kilo.
/// </summary>
public enum UnitPrefixEnum
{
	pico,
	nano,
	micro,
	mili,
	none,
	kilo,
	mega,
	giga,
	tera
}

public enum UnitsEnum
{
	Var,
	Watt,
	Hz,
	Ohm,
	Ohm_m,
	Ohm_ft,
	Volt,
	Ampere,
	Farad,
	Bit,
	Second,
	dB,
	Lux,
	VA,
	Percent,
	Metre,
	Feet,
	Celsius,
	Coulomb,
	Dimensionless,
	VoltPerSecond,
	VoltAc,
	VoltDc,
	Henry,
	Degree,
	WattPerMetreSquare,
	Ah,
	AmpereAc,
	AmpereDc,
	PercentPerCelsius,
	FaradPerMetre,
	Fahrenheit,
	FaradPerFeet,
	BTUPerFeetSquarePerHour
}

/// <summary>
/// Inside this namespace, the simple name Action resolves to this delegate rather than
/// System.Action.
/// </summary>
public delegate bool Action();

public enum MemoryValueRepresentation
{
	LsbToMsb,
	MsbToLsb,
	/// <summary>
	/// Alias of MsbToLsb
	/// </summary>
	BigEndian = MsbToLsb
}
