/*
 * Rcont contract in two steps: the auto-zero getter returns an RcontAutoZeroContainer, and that is
 * the argument PrepareRcontMeasure takes, so the zero result feeds the main measurement.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IMeasurementRcont
    {
        void PrepareRcontAutoZeroMeasure();
        void PrepareRcontMeasure(RcontAutoZeroContainer autoZero);
        RcontAutoZeroContainer GetRcontAutoZeroMeasure();
        RcontContainer GetRcontMeasure();
    }
}
