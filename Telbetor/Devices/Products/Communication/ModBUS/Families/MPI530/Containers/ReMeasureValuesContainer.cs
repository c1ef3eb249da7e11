/*
 * Collects an Re measurement: Re, Rh, Rs, resistivity, current and voltage, plus the active
 * voltage and current range and gain for each of Re, Rh and Rs, and an ErrorNumber. The
 * constructor sets every double to NaN and every gain byte to zero, and leaves ErrorNumber at the
 * zero value of its enum type.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class ReMeasureValuesContainer
    {
        public ReMeasureValuesContainer()
        {
            // NaN marks a value that has not been received yet; test for it with double.IsNaN,
            // because NaN is never equal to anything under ==, not even to itself.
            Re = double.NaN;
            Rh = double.NaN;
            Rs = double.NaN;
            Resistivity = double.NaN;
            Current = double.NaN;
            Voltage = double.NaN;

            ReActiveRangeVoltage = double.NaN;
            ReActiveRangeCurrent = double.NaN;

            RhActiveRangeVoltage = double.NaN;
            RhActiveRangeCurrent = double.NaN;

            RsActiveRangeVoltage = double.NaN;
            RsActiveRangeCurrent = double.NaN;

            // The gains are bytes and cannot hold NaN, so zero is their only unset marker and
            // looks the same as a real gain of zero.
            ReActiveGainVoltage = 0;
            ReActiveGainCurrent = 0;
            RhActiveGainVoltage = 0;
            RhActiveGainCurrent = 0;
            RsActiveGainVoltage = 0;
            RsActiveGainCurrent = 0;

        }

        public double Resistivity { get; set; }
        public double Re { get; set; }

        public double Rh { get; set; }

        public double Rs { get; set; }

        public double Current { get; set; }

        public double Voltage { get; set; }

        public double ReActiveRangeVoltage { get; set; }
        public double ReActiveRangeCurrent { get; set; }
        public double RhActiveRangeVoltage { get; set; }
        public double RhActiveRangeCurrent { get; set; }
        public double RsActiveRangeVoltage { get; set; }
        public double RsActiveRangeCurrent { get; set; }
        public byte ReActiveGainVoltage { get; set; }
        public byte ReActiveGainCurrent { get; set; }
        public byte RhActiveGainVoltage { get; set; }
        public byte RhActiveGainCurrent { get; set; }
        public byte RsActiveGainVoltage { get; set; }
        public byte RsActiveGainCurrent { get; set; }

        /// <summary>
        /// Numer błędu - gdy większy niż 0 to pomiar się nie udał
        /// </summary>
        public ReErrorNumber ErrorNumber { get; set; }
    }
} 
