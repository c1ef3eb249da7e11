/*
 * Luxmeter contract: a prepare call with no settings and a getter that returns the reading in a
 * LuxmeterValuesContainer.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IMeasureLuxmeter
    {
        void PrepareLuxmeterMeasure();
        LuxmeterValuesContainer GetLuxmeterMeasure();
    }
}
