/*
 * Same two-step shape as the Rcont contract: the RxAutoZeroContainer from GetRxAutoZeroMeasure is
 * what PrepareRxMeasure takes.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IMeasurementRx
    {
        void PrepareRxAutoZeroMeasure();
        void PrepareRxMeasure(RxAutoZeroContainer autoZero);
        RxAutoZeroContainer GetRxAutoZeroMeasure();
        RxContainer GetRxMeasure();
    }
}
