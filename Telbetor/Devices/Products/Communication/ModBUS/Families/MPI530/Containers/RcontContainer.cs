/*
 * Pairs a value R with an OverVoltage flag.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class RcontContainer
    {
        public RcontContainer()
        {
            R = 0;
            // OverVoltage starts true, so an instance that was never filled in reads as
            // over-voltage.
            OverVoltage = true;
        }

        public double R { get; set; }

        public bool OverVoltage { get; set; }
    }
} 
