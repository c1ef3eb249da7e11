/*
 * Holds battery readings as plain settable values: state, voltage, a voltage bit value, and flags
 * for low and empty battery warnings, all starting at zero or false.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class LowBatValuesContainer
    {
        public LowBatValuesContainer()
        {
            BatteryState = 0;
            BatteryVoltage = 0;
            BatteryVoltageBit = 0;
            EmptyBatteryWarning = false;
            LowBatteryWarning = false;
        }

        public double BatteryState { get; set; }

        public double BatteryVoltage { get; set; }

        public double BatteryVoltageBit { get; set; }

        public bool EmptyBatteryWarning { get; set; }

        public bool LowBatteryWarning { get; set; }
    }
} 
