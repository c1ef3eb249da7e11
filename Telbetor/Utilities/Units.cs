/*
 * Exposes units as static properties, each reading its localized string from the resources on
 * every access. All is filled once, when the class is first used, with every property in
 * declaration order. It therefore keeps the strings of the culture current at that moment, and the
 * same array is returned to every caller.
 */
using Telbetor.Properties;

namespace Telbetor.Utilities;

public static class Units
{
    /// <summary>
    /// var is a contextual keyword, so it can name a property here.
    /// </summary>
    public static string var => Resources.U_var;
    public static string Watt => Resources.U_Watt;
    public static string Hz => Resources.U_Hertz;
    public static string Ohm => Resources.U_Ohm;
    public static string Ohm_m => Resources.U_Ohm_m;
    public static string Ohm_ft => Resources.U_Ohm_ft;
    public static string Volt => Resources.U_Volt;
    public static string Ampere => Resources.U_Amper;
    public static string Farad => Resources.U_Farad;
    public static string Bit => Resources.U_Bit;
    public static string Second => Resources.U_Second;
    public static string dB => Resources.U_dB;
    public static string Lux => Resources.U_Lux;
    public static string VA => Resources.U_VA;
    public static string Percent => Resources.U_Percent;
    public static string Metre => Resources.U_Metre;
    public static string Feet => Resources.U_Feet;
    public static string Celsius => Resources.U_Celsius;
    public static string Fahrenheit => Resources.U_Fahrenheit;
    public static string Henry => Resources.U_Henry;
    public static string Coulomb => Resources.U_Coulomb;
    public static string Dimensionless => Resources.U_Dimensionless;
    public static string Ah => Resources.U_Ah;
    public static string VoltPerSecond => Resources.U_VoltPerSecond;
    public static string VoltAc => Resources.U_VoltAc;
    public static string VoltDc => Resources.U_VoltDc;
    public static string WattPerMetreSquare => Resources.U_WattPerMetreSquare;
    public static string Degree => Resources.U_Degree;

    /// <summary>
    /// The initializer reads the properties above, so its entries follow that order; a new unit
    /// must be added both as a property and to this list.
    /// </summary>
    public static string[] All { get; } =
    {
        var, Watt, Hz, Ohm, Ohm_m, Ohm_ft, Volt, Ampere, Farad, Bit, Second, dB, Lux, VA, Percent, Metre,
        Feet, Celsius, Fahrenheit, Henry, Coulomb, Dimensionless, Ah, VoltPerSecond, VoltAc, VoltDc, WattPerMetreSquare, Degree
    };
}
