/*
 * Carries three lists of doubles in public fields L1 to L3, stored as the constructor receives
 * them.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.PQM.Containers;

public class ReadBandResult
{
    public List<double> L1;
    public List<double> L2;
    public List<double> L3;

    public ReadBandResult(List<double> l1, List<double> l2, List<double> l3)
    {
        L1 = l1;
        L2 = l2;
        L3 = l3;
    }
}
