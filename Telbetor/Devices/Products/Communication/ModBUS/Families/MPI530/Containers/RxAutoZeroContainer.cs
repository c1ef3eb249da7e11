/*
 * Holds a single Rx auto-zero value, which is zero until something sets it.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class RxAutoZeroContainer
    {
        public RxAutoZeroContainer()
        {
            RxAutoZero = 0;
        }

        public double RxAutoZero { get; set; }
    }
} 
