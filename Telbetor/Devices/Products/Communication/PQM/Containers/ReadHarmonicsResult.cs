/*
 * Groups nine Harmonic tables for one harmonics read; the parameterless constructor leaves all
 * nine null.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Containers;

public class ReadHarmonicsResult
{
    public ReadHarmonicsResult()
    {
    }

    /// <summary>
    /// Arguments are assigned by position, each l-prefixed parameter to the property with the rest
    /// of its name, so swapping two arguments at a call site still compiles but stores the tables
    /// under the wrong properties.
    /// </summary>
    public ReadHarmonicsResult(Harmonic liharmAmpI, Harmonic liharmAmpU, Harmonic lharmQ, Harmonic lharmP, Harmonic lharmAngUI, Harmonic lharmAngI, Harmonic lharmAngU, Harmonic lharmAmpI, Harmonic lharmAmpU)
    {
        IharmAmpI = liharmAmpI;
        IharmAmpU = liharmAmpU;
        HarmQ = lharmQ;
        HarmP = lharmP;
        HarmAngUI = lharmAngUI;
        HarmAngI = lharmAngI;
        HarmAngU = lharmAngU;
        HarmAmpI = lharmAmpI;
        HarmAmpU = lharmAmpU;
    }

    public Harmonic IharmAmpI { get; set; }

    public Harmonic IharmAmpU { get; set; }

    public Harmonic HarmQ { get; set; }

    public Harmonic HarmP { get; set; }

    public Harmonic HarmAngUI { get; set; }

    public Harmonic HarmAngI { get; set; }

    public Harmonic HarmAngU { get; set; }

    public Harmonic HarmAmpI { get; set; }

    public Harmonic HarmAmpU { get; set; }
}
