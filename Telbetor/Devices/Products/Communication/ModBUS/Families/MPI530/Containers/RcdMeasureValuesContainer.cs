/*
 * Keeps three RCD measurement results as doubles, ReOhm, TA and Ub, each starting at zero until
 * set.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class RcdMeasureValuesContainer
    {
        public RcdMeasureValuesContainer()
        {
            ReOhm = 0;
            TA = 0;
            Ub = 0;
        }
        
        public double ReOhm { get; set; }
        
        public double TA { get; set; }

        public double Ub { get; set; }
    }
} 
