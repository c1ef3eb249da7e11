/*
 * Bundles the L1, L2, L3 and N phase readings with their totals; the private setters keep the
 * references the constructor was given.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Containers;

public class ReadPhasesResult
{
    public ReadPhasesResult(Phase l1, Phase l2, Phase l3, Phase n, TotalPhase total)
    {
        L1 = l1;
        L2 = l2;
        L3 = l3;
        N = n;
        Total = total;
    }

    public Phase L1 { get; private set; }

    public Phase L2 { get; private set; }

    public Phase L3 { get; private set; }

    public Phase N { get; private set; }

    public TotalPhase Total { get; private set; }
}
