/*
 * Holds Rx with the voltage Ux_V and the current Ix_A; all three start as NaN, so unset values
 * fail every comparison.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class RxContainer
    {
        public RxContainer()
        {
            Rx = double.NaN;
            Ix_A = double.NaN;
            Ux_V = double.NaN;
        }

        public double Rx { get; set; }

        public double Ux_V { get; set; }

        public double Ix_A { get; set; }
    }
} 
