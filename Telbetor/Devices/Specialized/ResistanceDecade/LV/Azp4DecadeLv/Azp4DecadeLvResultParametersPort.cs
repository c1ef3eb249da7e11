/*
 * Translates resistance selections of a decade device into lists of Ports values, and turns one
 * Ports value into the addressing fields inherited from ResultParametersPort. The single-value
 * GetPorts maps each Resistors value to the ports it needs. The list overload concatenates those
 * lists and, for 3- and 4-wire connections, uses RemoveKSetOnlyOnce to keep one K2 port and one K3
 * port. GetResistanceTypePk pairs the R1–R17 selections with their PK counterparts. Both
 * constructors go through SetPortParameters, which splits a port value into an address and a port
 * number, spreading values of 100 and above over groups of PortsInPcaCount.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv.Enums;

namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv;

/// <summary>
/// Each instance describes one port, and the constructor fills all of its inherited fields at once.
/// </summary>
public class Azp4DecadeLvResultParametersPort : ResultParametersPort
{
    /// <summary>
    /// The int is cast to Ports without a range check, so any number gets through here;
    /// SetPortParameters does the validation.
    /// </summary>
    public Azp4DecadeLvResultParametersPort(int port)
    {
        SetPortParameters((Ports)port);
    }

    /// <summary>
    /// Typed overload; both constructors end in SetPortParameters, so every instance is filled the
    /// same way.
    /// </summary>
    public Azp4DecadeLvResultParametersPort(Ports port)
    {
        SetPortParameters(port);
    }

    /// <summary>
    /// Size of one group of ports for values of 100 and above. SetPortParameters divides by it to
    /// get the address and keeps the remainder as the port number.
    /// </summary>
    public const int PortsInPcaCount = 16;

    /// <summary>
    /// Возвращает список портов, для заданного сопротивления
    /// </summary>
    /// <param name="resistor"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static List<Ports> GetPorts(Resistors resistor)
    {
        List<Ports> results;
        // The R4P and R3P labels for R1 to R17 fall through to one shared list of K1, K2 and K3
        // ports, while R2P labels take only the K2 port. From R12 up, the third port is one value
        // common to all six resistors, so merging several of those selections yields that port
        // more than once.
        switch (resistor)
        {
            case Resistors.R4P_R1_1_52_Ohm:
            case Resistors.R3P_R1_1_52_Ohm:
                results = [Ports.R1_K1, Ports.R1_K2, Ports.R1_K3];
                break;
            case Resistors.R4P_R2_3_05_Ohm:
            case Resistors.R3P_R2_3_05_Ohm:
                results = [Ports.R2_K1, Ports.R2_K2, Ports.R2_K3];
                break;
            case Resistors.R4P_R3_6_1_Ohm:
            case Resistors.R3P_R3_6_1_Ohm:
                results = [Ports.R3_K1, Ports.R3_K2, Ports.R3_K3];
                break;
            case Resistors.R4P_R4_12_2_Ohm:
            case Resistors.R3P_R4_12_2_Ohm:
                results = [Ports.R4_K1, Ports.R4_K2, Ports.R4_K3];
                break;
            case Resistors.R4P_R5_24_4_Ohm:
            case Resistors.R3P_R5_24_4_Ohm:
                results = [Ports.R5_K1, Ports.R5_K2, Ports.R5_K3];
                break;
            case Resistors.R4P_R6_48_82_Ohm:
            case Resistors.R3P_R6_48_82_Ohm:
                results = [Ports.R6_K1, Ports.R6_K2, Ports.R6_K3];
                break;
            case Resistors.R4P_R7_97_65_Ohm:
            case Resistors.R3P_R7_97_65_Ohm:
                results = [Ports.R7_K1, Ports.R7_K2, Ports.R7_K3];
                break;
            case Resistors.R4P_R8_195_Ohm:
            case Resistors.R3P_R8_195_Ohm:
                results = [Ports.R8_K1, Ports.R8_K2, Ports.R8_K3];
                break;
            case Resistors.R4P_R9_390_6_Ohm:
            case Resistors.R3P_R9_390_6_Ohm:
                results = [Ports.R9_K1, Ports.R9_K2, Ports.R9_K3];
                break;
            case Resistors.R4P_R10_781_Ohm:
            case Resistors.R3P_R10_781_Ohm:
                results = [Ports.R10_K1, Ports.R10_K2, Ports.R10_K3];
                break;
            case Resistors.R4P_R11_1562_5_Ohm:
            case Resistors.R3P_R11_1562_5_Ohm:
                results = [Ports.R11_K1, Ports.R11_K2, Ports.R11_K3];
                break;
            case Resistors.R4P_R12_3125_Ohm:
            case Resistors.R3P_R12_3125_Ohm:
                // The K3 slot here is the port shared by R12 to R17, unlike R1 to R11, which each
                // have their own K3.
                results = [Ports.R12_K1, Ports.R12_K2, Ports.R12_R13_R14_R15_R16_R17_K3];
                break;
            case Resistors.R4P_R13_6250_Ohm:
            case Resistors.R3P_R13_6250_Ohm:
                results = [Ports.R13_K1, Ports.R13_K2, Ports.R12_R13_R14_R15_R16_R17_K3];
                break;
            case Resistors.R4P_R14_12500_Ohm:
            case Resistors.R3P_R14_12500_Ohm:
                results = [Ports.R14_K1, Ports.R14_K2, Ports.R12_R13_R14_R15_R16_R17_K3];
                break;
            case Resistors.R4P_R15_25000_Ohm:
            case Resistors.R3P_R15_25000_Ohm:
                results = [Ports.R15_K1, Ports.R15_K2, Ports.R12_R13_R14_R15_R16_R17_K3];
                break;
            case Resistors.R4P_R16_50000_Ohm:
            case Resistors.R3P_R16_50000_Ohm:
                results = [Ports.R16_K1, Ports.R16_K2, Ports.R12_R13_R14_R15_R16_R17_K3];
                break;
            case Resistors.R4P_R17_100000_Ohm:
            case Resistors.R3P_R17_100000_Ohm:
                results = [Ports.R17_K1, Ports.R17_K2, Ports.R12_R13_R14_R15_R16_R17_K3];
                break;

            // Two-wire R1–R17 selections use the K2 port alone and carry neither K1 nor K3.
            case Resistors.R2P_R1_1_52_Ohm:
                results = [Ports.R1_K2];
                break;
            case Resistors.R2P_R2_3_05_Ohm:
                results = [Ports.R2_K2];
                break;
            case Resistors.R2P_R3_6_1_Ohm:
                results = [Ports.R3_K2];
                break;
            case Resistors.R2P_R4_12_2_Ohm:
                results = [Ports.R4_K2];
                break;
            case Resistors.R2P_R5_24_4_Ohm:
                results = [Ports.R5_K2];
                break;
            case Resistors.R2P_R6_48_82_Ohm:
                results = [Ports.R6_K2];
                break;
            case Resistors.R2P_R7_97_65_Ohm:
                results = [Ports.R7_K2];
                break;
            case Resistors.R2P_R8_195_Ohm:
                results = [Ports.R8_K2];
                break;
            case Resistors.R2P_R9_390_6_Ohm:
                results = [Ports.R9_K2];
                break;
            case Resistors.R2P_R10_781_Ohm:
                results = [Ports.R10_K2];
                break;
            case Resistors.R2P_R11_1562_5_Ohm:
                results = [Ports.R11_K2];
                break;
            case Resistors.R2P_R12_3125_Ohm:
                results = [Ports.R12_K2];
                break;
            case Resistors.R2P_R13_6250_Ohm:
                results = [Ports.R13_K2];
                break;
            case Resistors.R2P_R14_12500_Ohm:
                results = [Ports.R14_K2];
                break;
            case Resistors.R2P_R15_25000_Ohm:
                results = [Ports.R15_K2];
                break;
            case Resistors.R2P_R16_50000_Ohm:
                results = [Ports.R16_K2];
                break;
            case Resistors.R2P_R17_100000_Ohm:
                results = [Ports.R17_K2];
                break;
            // Low-value R4P selections return five ports in a fixed order: K103, then K125, K100,
            // K101 for 0.00–0.10, with one final port per value from K104 to K114.
            case Resistors.R4P_0_00_Ohm:
                results =
                [
                    Ports.K103, Ports.K125, Ports.K100, Ports.K101, Ports.K104
                ];
                break;
            case Resistors.R4P_0_01_Ohm:
                results =
                [
                    Ports.K103, Ports.K125, Ports.K100, Ports.K101, Ports.K105
                ];

                break;
            case Resistors.R4P_0_02_Ohm:
                results =
                [
                    Ports.K103, Ports.K125, Ports.K100, Ports.K101, Ports.K106
                ];

                break;
            case Resistors.R4P_0_03_Ohm:
                results =
                [
                    Ports.K103, Ports.K125, Ports.K100, Ports.K101, Ports.K107
                ];

                break;
            case Resistors.R4P_0_04_Ohm:
                results =
                [
                    Ports.K103, Ports.K125, Ports.K100, Ports.K101, Ports.K108
                ];

                break;
            case Resistors.R4P_0_05_Ohm:
                results =
                [
                    Ports.K103, Ports.K125, Ports.K100, Ports.K101, Ports.K109
                ];

                break;
            case Resistors.R4P_0_06_Ohm:
                results =
                [
                    Ports.K103, Ports.K125, Ports.K100, Ports.K101, Ports.K110
                ];

                break;
            case Resistors.R4P_0_07_Ohm:
                results =
                [
                    Ports.K103, Ports.K125, Ports.K100, Ports.K101, Ports.K111
                ];

                break;
            case Resistors.R4P_0_08_Ohm:
                results =
                [
                    Ports.K103, Ports.K125, Ports.K100, Ports.K101, Ports.K112
                ];

                break;
            case Resistors.R4P_0_09_Ohm:
                results =
                [
                    Ports.K103, Ports.K125, Ports.K100, Ports.K101, Ports.K113
                ];

                break;
            case Resistors.R4P_0_10_Ohm:
                results =
                [
                    Ports.K103, Ports.K125, Ports.K100, Ports.K101, Ports.K114
                ];

                break;
            // From the 0.1 entry on, the group ports switch from K125 and K101 to K126 and K102,
            // and the final port runs from K115 to K124.
            case Resistors.R4P_0_1_Ohm:
                results =
                [
                    Ports.K103, Ports.K126, Ports.K100, Ports.K102, Ports.K115
                ];

                break;
            case Resistors.R4P_0_2_Ohm:
                results =
                [
                    Ports.K103, Ports.K126, Ports.K100, Ports.K102, Ports.K116
                ];

                break;
            case Resistors.R4P_0_3_Ohm:
                results =
                [
                    Ports.K103, Ports.K126, Ports.K100, Ports.K102, Ports.K117
                ];

                break;
            case Resistors.R4P_0_4_Ohm:
                results =
                [
                    Ports.K103, Ports.K126, Ports.K100, Ports.K102, Ports.K118
                ];

                break;
            case Resistors.R4P_0_5_Ohm:
                results =
                [
                    Ports.K103, Ports.K126, Ports.K100, Ports.K102, Ports.K119
                ];

                break;
            case Resistors.R4P_0_6_Ohm:
                results =
                [
                    Ports.K103, Ports.K126, Ports.K100, Ports.K102, Ports.K120
                ];

                break;
            case Resistors.R4P_0_7_Ohm:
                results =
                [
                    Ports.K103, Ports.K126, Ports.K100, Ports.K102, Ports.K121
                ];

                break;
            case Resistors.R4P_0_8_Ohm:
                results =
                [
                    Ports.K103, Ports.K126, Ports.K100, Ports.K102, Ports.K122
                ];

                break;
            case Resistors.R4P_0_9_Ohm:
                results =
                [
                    Ports.K103, Ports.K126, Ports.K100, Ports.K102, Ports.K123
                ];

                break;
            case Resistors.R4P_1_0_Ohm:
                results =
                [
                    Ports.K103, Ports.K126, Ports.K100, Ports.K102, Ports.K124
                ];

                break;
            // R3P and R2P low-value selections share one list per value, equal to the matching R4P
            // list without K125 or K126. Here the two-wire variant is not cut down to a single
            // port.
            case Resistors.R3P_0_00_Ohm:
            case Resistors.R2P_0_00_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K101, Ports.K104
                ];

                break;
            case Resistors.R3P_0_01_Ohm:
            case Resistors.R2P_0_01_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K101, Ports.K105
                ];

                break;
            case Resistors.R3P_0_02_Ohm:
            case Resistors.R2P_0_02_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K101, Ports.K106
                ];

                break;
            case Resistors.R3P_0_03_Ohm:
            case Resistors.R2P_0_03_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K101, Ports.K107
                ];

                break;
            case Resistors.R3P_0_04_Ohm:
            case Resistors.R2P_0_04_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K101, Ports.K108
                ];

                break;
            case Resistors.R3P_0_05_Ohm:
            case Resistors.R2P_0_05_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K101, Ports.K109
                ];

                break;
            case Resistors.R3P_0_06_Ohm:
            case Resistors.R2P_0_06_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K101, Ports.K110
                ];

                break;
            case Resistors.R3P_0_07_Ohm:
            case Resistors.R2P_0_07_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K101, Ports.K111
                ];

                break;
            case Resistors.R3P_0_08_Ohm:
            case Resistors.R2P_0_08_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K101, Ports.K112
                ];

                break;
            case Resistors.R3P_0_09_Ohm:
            case Resistors.R2P_0_09_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K101, Ports.K113
                ];

                break;
            case Resistors.R3P_0_10_Ohm:
            case Resistors.R2P_0_10_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K101, Ports.K114,
                ];

                break;
            case Resistors.R3P_0_1_Ohm:
            case Resistors.R2P_0_1_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K102, Ports.K115
                ];
                break;
            case Resistors.R3P_0_2_Ohm:
            case Resistors.R2P_0_2_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K102, Ports.K116
                ];
                break;
            case Resistors.R3P_0_3_Ohm:
            case Resistors.R2P_0_3_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K102, Ports.K117
                ];

                break;
            case Resistors.R3P_0_4_Ohm:
            case Resistors.R2P_0_4_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K102, Ports.K118,
                ];

                break;
            case Resistors.R3P_0_5_Ohm:
            case Resistors.R2P_0_5_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K102, Ports.K119
                ];

                break;
            case Resistors.R3P_0_6_Ohm:
            case Resistors.R2P_0_6_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K102, Ports.K120
                ];

                break;
            case Resistors.R3P_0_7_Ohm:
            case Resistors.R2P_0_7_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K102, Ports.K121
                ];

                break;
            case Resistors.R3P_0_8_Ohm:
            case Resistors.R2P_0_8_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K102, Ports.K122
                ];

                break;
            case Resistors.R3P_0_9_Ohm:
            case Resistors.R2P_0_9_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K102, Ports.K123
                ];

                break;
            case Resistors.R3P_1_0_Ohm:
            case Resistors.R2P_1_0_Ohm:
                results =
                [
                    Ports.K103, Ports.K100, Ports.K102, Ports.K124
                ];

                break;
            // Every value not listed above throws instead of yielding an empty list, and that
            // includes each PK value that GetResistanceTypePk returns.
            default:
                throw new ArgumentOutOfRangeException($"ArgumentOutOfRange {resistor}");
        }

        // Each call builds a new list from a collection expression, so callers may change the
        // result without affecting later calls.
        return results;
    }

    /// <summary>
    /// Возвращает список портов согласно типу подключения
    /// </summary>
    /// <param name="resistor"></param>
    /// <param name="wireType"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static List<Ports> GetPorts(List<Resistors> resistor, WireType wireType)
    {
        // Ports are appended in the order of the input list, so the first selection's ports come
        // first and decide which K2 and K3 survive below. An empty input returns an empty list,
        // and a null input throws at ForEach.
        var results = new List<Ports>();
        resistor.ForEach(x => { results.AddRange(GetPorts(x)); });
        // Any wire type other than Wire4p and Wire3p returns the plain concatenation, duplicates
        // included.
        if (wireType != WireType.Wire4p && wireType != WireType.Wire3p) return results;
        // Example with R4P_R1 and R4P_R2: the list is R1_K1, R1_K2, R1_K3, R2_K1, R2_K2, R2_K3.
        // This pass keeps R1_K2 and drops R2_K2, and the next keeps R1_K3 and drops R2_K3, leaving
        // both K1 ports.
        RemoveKSetOnlyOnce(ref results, ListOfPortsK2OnlyOnceSetled);
        // Ports outside both sets are never removed, including every K1 port and the K100–K126
        // ports. Two low-value selections therefore keep their repeated K103 and K100 entries.
        RemoveKSetOnlyOnce(ref results, ListOfPortsK3OnlyOnceSetled);

        return results;
    }

    /// <summary>
    /// Maps each R1–R17 selection of the R4P, R3P and R2P kinds to the PK value of the same kind.
    /// Every other value falls out of the switch, including the low-value and PK ones.
    /// </summary>
    public static Resistors? GetResistanceTypePk(Resistors resistors)
    {
        switch (resistors)
        {
            case Resistors.R4P_R1_1_52_Ohm:
                return Resistors.R4P_PK_R1_1_52_Ohm;
            case Resistors.R4P_R2_3_05_Ohm:
                return Resistors.R4P_PK_R2_3_05_Ohm;
            case Resistors.R4P_R3_6_1_Ohm:
                return Resistors.R4P_PK_R3_6_1_Ohm;
            case Resistors.R4P_R4_12_2_Ohm:
                return Resistors.R4P_PK_R4_12_2_Ohm;
            case Resistors.R4P_R5_24_4_Ohm:
                return Resistors.R4P_PK_R5_24_4_Ohm;
            case Resistors.R4P_R6_48_82_Ohm:
                return Resistors.R4P_PK_R6_48_82_Ohm;
            case Resistors.R4P_R7_97_65_Ohm:
                return Resistors.R4P_PK_R7_97_65_Ohm;
            case Resistors.R4P_R8_195_Ohm:
                return Resistors.R4P_PK_R8_195_Ohm;
            case Resistors.R4P_R9_390_6_Ohm:
                return Resistors.R4P_PK_R9_390_6_Ohm;
            case Resistors.R4P_R10_781_Ohm:
                return Resistors.R4P_PK_R10_781_Ohm;
            case Resistors.R4P_R11_1562_5_Ohm:
                return Resistors.R4P_PK_R11_1562_5_Ohm;
            case Resistors.R4P_R12_3125_Ohm:
                return Resistors.R4P_PK_R12_3125_Ohm;
            case Resistors.R4P_R13_6250_Ohm:
                return Resistors.R4P_PK_R13_6250_Ohm;
            case Resistors.R4P_R14_12500_Ohm:
                return Resistors.R4P_PK_R14_12500_Ohm;
            case Resistors.R4P_R15_25000_Ohm:
                return Resistors.R4P_PK_R15_25000_Ohm;
            case Resistors.R4P_R16_50000_Ohm:
                return Resistors.R4P_PK_R16_50000_Ohm;
            case Resistors.R4P_R17_100000_Ohm:
                return Resistors.R4P_PK_R17_100000_Ohm;
            case Resistors.R3P_R1_1_52_Ohm:
                return Resistors.R3P_PK_R1_1_52_Ohm;
            case Resistors.R3P_R2_3_05_Ohm:
                return Resistors.R3P_PK_R2_3_05_Ohm;
            case Resistors.R3P_R3_6_1_Ohm:
                return Resistors.R3P_PK_R3_6_1_Ohm;
            case Resistors.R3P_R4_12_2_Ohm:
                return Resistors.R3P_PK_R4_12_2_Ohm;
            case Resistors.R3P_R5_24_4_Ohm:
                return Resistors.R3P_PK_R5_24_4_Ohm;
            case Resistors.R3P_R6_48_82_Ohm:
                return Resistors.R3P_PK_R6_48_82_Ohm;
            case Resistors.R3P_R7_97_65_Ohm:
                return Resistors.R3P_PK_R7_97_65_Ohm;
            case Resistors.R3P_R8_195_Ohm:
                return Resistors.R3P_PK_R8_195_Ohm;
            case Resistors.R3P_R9_390_6_Ohm:
                return Resistors.R3P_PK_R9_390_6_Ohm;
            case Resistors.R3P_R10_781_Ohm:
                return Resistors.R3P_PK_R10_781_Ohm;
            case Resistors.R3P_R11_1562_5_Ohm:
                return Resistors.R3P_PK_R11_1562_5_Ohm;
            case Resistors.R3P_R12_3125_Ohm:
                return Resistors.R3P_PK_R12_3125_Ohm;
            case Resistors.R3P_R13_6250_Ohm:
                return Resistors.R3P_PK_R13_6250_Ohm;
            case Resistors.R3P_R14_12500_Ohm:
                return Resistors.R3P_PK_R14_12500_Ohm;
            case Resistors.R3P_R15_25000_Ohm:
                return Resistors.R3P_PK_R15_25000_Ohm;
            case Resistors.R3P_R16_50000_Ohm:
                return Resistors.R3P_PK_R16_50000_Ohm;
            case Resistors.R3P_R17_100000_Ohm:
                return Resistors.R3P_PK_R17_100000_Ohm;
            case Resistors.R2P_R1_1_52_Ohm:
                return Resistors.R2P_PK_R1_1_52_Ohm;
            case Resistors.R2P_R2_3_05_Ohm:
                return Resistors.R2P_PK_R2_3_05_Ohm;
            case Resistors.R2P_R3_6_1_Ohm:
                return Resistors.R2P_PK_R3_6_1_Ohm;
            case Resistors.R2P_R4_12_2_Ohm:
                return Resistors.R2P_PK_R4_12_2_Ohm;
            case Resistors.R2P_R5_24_4_Ohm:
                return Resistors.R2P_PK_R5_24_4_Ohm;
            case Resistors.R2P_R6_48_82_Ohm:
                return Resistors.R2P_PK_R6_48_82_Ohm;
            case Resistors.R2P_R7_97_65_Ohm:
                return Resistors.R2P_PK_R7_97_65_Ohm;
            case Resistors.R2P_R8_195_Ohm:
                return Resistors.R2P_PK_R8_195_Ohm;
            case Resistors.R2P_R9_390_6_Ohm:
                return Resistors.R2P_PK_R9_390_6_Ohm;
            case Resistors.R2P_R10_781_Ohm:
                return Resistors.R2P_PK_R10_781_Ohm;
            case Resistors.R2P_R11_1562_5_Ohm:
                return Resistors.R2P_PK_R11_1562_5_Ohm;
            case Resistors.R2P_R12_3125_Ohm:
                return Resistors.R2P_PK_R12_3125_Ohm;
            case Resistors.R2P_R13_6250_Ohm:
                return Resistors.R2P_PK_R13_6250_Ohm;
            case Resistors.R2P_R14_12500_Ohm:
                return Resistors.R2P_PK_R14_12500_Ohm;
            case Resistors.R2P_R15_25000_Ohm:
                return Resistors.R2P_PK_R15_25000_Ohm;
            case Resistors.R2P_R16_50000_Ohm:
                return Resistors.R2P_PK_R16_50000_Ohm;
            case Resistors.R2P_R17_100000_Ohm:
                return Resistors.R2P_PK_R17_100000_Ohm;
        }

        // Reached for every value without a case above, so a null result means the input has no PK
        // counterpart.
        return null;
    }

    /// <summary>
    /// Keeps the first port in ports that belongs to portToClear and removes every other member of
    /// that set from ports. The set lists are expression-bodied properties, so each read builds a
    /// fresh list, and removing items from portToClear never affects a later call.
    /// </summary>
    private static void RemoveKSetOnlyOnce(ref List<Ports> ports, List<Ports> portToClear)
    {
        // kSet flips at the first member of the set and is never reset, because the loop breaks
        // right after acting on it.
        var kSet = false;
        // If no port belongs to the set, including when ports is empty, the loop runs to the end
        // and changes nothing.
        foreach (var port in ports)
        {
            if (portToClear.Contains(port))
            {
                kSet = true;
            }

            // Each visited port is taken out of the set whether or not it matched, so at the first
            // match the set no longer holds the kept port and RemoveAll spares it. For the same
            // reason, a second copy of that kept port also stays, such as the shared R12–R17 K3
            // port coming from two selections.
            portToClear.Remove(port);
            if (!kSet) continue;
            // RemoveAll changes ports while the foreach is still enumerating it, so the break must
            // follow at once; another MoveNext would throw InvalidOperationException.
            ports.RemoveAll(portToClear.Contains);
            break;
        }
    }

    /// <summary>
    /// Список портов, для которых K2 подключается 1 раз даже если для некоторых значений о выбирается несколько портов
    /// </summary>
    private static List<Ports> ListOfPortsK2OnlyOnceSetled =>
    [
        Ports.R1_K2,
        Ports.R2_K2,
        Ports.R3_K2,
        Ports.R4_K2,
        Ports.R5_K2,
        Ports.R6_K2,
        Ports.R7_K2,
        Ports.R8_K2,
        Ports.R9_K2,
        Ports.R10_K2,
        Ports.R11_K2,
        Ports.R12_K2,
        Ports.R13_K2,
        Ports.R14_K2,
        Ports.R15_K2,
        Ports.R16_K2,
        Ports.R17_K2
    ];

    /// <summary>
    /// Список портов, для которых K3 подключается 1 раз даже если для некоторых значений о выбирается несколько портов
    /// </summary>
    private static List<Ports> ListOfPortsK3OnlyOnceSetled =>
    [
        Ports.R1_K3,
        Ports.R2_K3,
        Ports.R3_K3,
        Ports.R4_K3,
        Ports.R5_K3,
        Ports.R6_K3,
        Ports.R7_K3,
        Ports.R8_K3,
        Ports.R9_K3,
        Ports.R10_K3,
        Ports.R11_K3,
        Ports.R12_R13_R14_R15_R16_R17_K3
    ];

    /// <summary>
    /// Fills the inherited port fields from one Ports value, addressing values below 100 and values
    /// from 100 up in two different ways.
    /// </summary>
    private void SetPortParameters(Ports port)
    {
        // This check is what stops int constructor arguments that name no Ports member; they throw
        // NotImplementedException before any field is set.
        if (!Enum.IsDefined(typeof(Ports), port))
        {
            throw new NotImplementedException();
        }

        // Values below 100 keep their number as the port number, not reduced modulo 16, and take
        // AddressProccesorSteering as the address.
        if ((int)port < 100)
        {
            NumberOfPort = (byte)port;
            Address = AddressProccesorSteering;
        }
        else
        {
            // The byte cast keeps the low eight bits, so this arithmetic holds for values from 100
            // to 255. Example: value 125 gives 25, address 25 / 16 = 1 and port 25 % 16 = 9; value
            // 100 gives address 0 and port 0.
            NumberOfPort = (byte)((byte)port - 100);
            Address = (byte)(NumberOfPort / PortsInPcaCount);
            // The modulo must come after the division, because it overwrites the index that the
            // address was computed from.
            NumberOfPort %= PortsInPcaCount;
        }

        // ReadOnlyValue is cleared whichever branch ran above.
        ReadOnlyValue = false;
        // Name holds the enum member name and Number the raw value, so both stay available after
        // the value has been split into address and port.
        Name = port.ToString();
        Number = (int)port;
    }
}
