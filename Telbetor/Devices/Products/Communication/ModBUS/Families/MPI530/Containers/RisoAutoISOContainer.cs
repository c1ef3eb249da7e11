/*
 * Holds ten AutoISO values, one for each pairing of the five conductors L1, L2, L3, N and PE. The
 * ten properties cover every pairing exactly once. Each starts at zero in the constructor, so a
 * pair that has not been measured reads the same as a real zero reading.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class RisoAutoISOContainer
    {
        public RisoAutoISOContainer()
        {
            RisoAutoISOL1L2 = 0;
            RisoAutoISOL1L3 = 0;
            RisoAutoISOL1N = 0;
            RisoAutoISOL1PE = 0;
            RisoAutoISOL2L3 = 0;
            RisoAutoISOL2N = 0;

            RisoAutoISOL2PE = 0;
            RisoAutoISOL3N = 0;
            RisoAutoISOL3PE = 0;
            RisoAutoISONPE = 0;
        }
        public double RisoAutoISOL1L2 { get; set; }

        public double RisoAutoISOL1L3 { get; set; }

        public double RisoAutoISOL1N { get; set; }

        public double RisoAutoISOL1PE { get; set; }

        public double RisoAutoISOL2L3 { get; set; }

        public double RisoAutoISOL2N { get; set; }

        public double RisoAutoISOL2PE { get; set; }

        public double RisoAutoISOL3N { get; set; }

        public double RisoAutoISOL3PE { get; set; }

        public double RisoAutoISONPE { get; set; }
    }
} 
