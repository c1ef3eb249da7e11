namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    /// <summary>
    /// Settings and limit flags for an earth-resistance measurement. The auto-properties default to
    /// zero and false.
    /// </summary>
    public class PreReResult
    {
        /// <summary>
        /// Ze napięcie pomiarowe. 
        /// </summary>
        public double Voltage { get; set; }

        /// <summary>
        /// Ze prąd pomiarowy. 
        /// </summary>
        public double Current { get; set; }

        /// <summary>
        /// Ze napięcie mierzone. 
        /// </summary>
        public double VoltageSE { get; set; }

        /// <summary>
        /// Zs napięcie pomiarowe. 
        /// </summary>
        public double VoltageHE { get; set; }

        /// <summary>
        /// Zs napięcie mierzone. 
        /// </summary>
        public double VoltageHES { get; set; }

        /// <summary>
        /// Zs prąd pomiarowy. 
        /// </summary>
        public double VoltageSES { get; set; }

        /// <summary>
        /// Zakres pomiarowy napięcia. 
        /// </summary>
        public double VoltageRange { get; set; }
        
        /// <summary>
        /// Zakres pomiarowy prądu.
        /// </summary>
        public double CurrentRange { get; set; }

        /// <summary>
        /// Przekroczenia mierzonego napięcia. 
        /// </summary>
        public bool HighVoltage { get; set; }

        /// <summary>
        /// Przekroczenia mierzonego prądu. 
        /// </summary>
        public bool HighCurrent { get; set; }

        /// <summary>
        /// Blokady pomiaru napięcia. 
        /// </summary>
        public bool BlockadeVoltage { get; set; }

        /// <summary>
        /// Blokady pomiaru prądu. 
        /// </summary>
        public bool BlockadeCurrent { get; set; }
    }
} 
