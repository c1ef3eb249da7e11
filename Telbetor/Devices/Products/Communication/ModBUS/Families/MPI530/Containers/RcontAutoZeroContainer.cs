/*
 * Stores forward and reversed auto-zero values for Rcont, both starting at zero until a reading is
 * assigned.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class RcontAutoZeroContainer
    {
        public RcontAutoZeroContainer()
        {
            RForwardAutoZero = 0;
            RReversedAutoZero = 0;
        }

        public double RForwardAutoZero { get; set; }

        public double RReversedAutoZero { get; set; }
    }
} 
