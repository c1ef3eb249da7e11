/*
 * Gathers pre-measurement readings: frequencies and voltages between L, N and PE, a thumb voltage
 * in two forms, and warnings for high temperature and high thumb voltage. The constructor sets
 * every member to zero or false, the same values the properties would hold anyway, so a fresh
 * instance shows no readings and raises no warnings.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class PreMeasureValuesContainer
    {
        public PreMeasureValuesContainer()
        {
            FrequencyLN = 0;
            FrequencyLPE = 0;
            FrequencyNPE = 0;
            TemperatureTooHighWarning = false;
            ThumbVoltageTooHighWarning = false;
            VoltageLPE = 0;
            VoltageNPE = 0;
            VoltageThumb = 0;
            VoltageThumbbit = 0;
            VoltageLN = 0;
        }
        
        public double FrequencyLN { get; set; }
        
        public double VoltageLN { get; set; }

        public double FrequencyLPE { get; set; }

        public double FrequencyNPE { get; set; }

        public bool TemperatureTooHighWarning { get; set; }

        public bool ThumbVoltageTooHighWarning { get; set; }

        public double VoltageLPE { get; set; }

        public double VoltageNPE { get; set; }

        public double VoltageThumb { get; set; }

        public double VoltageThumbbit { get; set; }
    }
} 
