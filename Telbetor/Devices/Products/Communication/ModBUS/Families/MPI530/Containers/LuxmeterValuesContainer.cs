/*
 * Carries luxmeter presence and result; a new instance reports no luxmeter and a zero result until
 * something sets them.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class LuxmeterValuesContainer
    {
        public LuxmeterValuesContainer()
        {
            LuxmeterPresence = false;
            LuxmeterResult = 0;
        }

        public bool LuxmeterPresence { get; set; }

        public double LuxmeterResult { get; set; }
    }
} 
