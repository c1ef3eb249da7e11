/*
 * Groups the parameter enums for this meter family in one static class: frequency, pre-voltage
 * channels, generator modes, relays, and the multiplexer and integrator fields. MainMuxMask
 * numbers four multiplexer fields from 0 to 3, and each has its own enum: InputChannelMuxMask,
 * GainMuxMask, IntegrationMuxMask and RelayMuxMask. The four generator-mask enums each pair with
 * one IntegratorMainMask time.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20
{
    public static class MRU20Parameters
    {
        public enum Frequency
        {
            Frequency_50Hz = 0,
            Frequency_60Hz = 1,
        }


        /// <summary>
        /// The channel values are 4, 5 and 7, not 0, 1 and 2, so the underlying byte is not an
        /// index.
        /// </summary>
        public enum PreVoltageMeasureChannel : byte
        {
            KNOB = 4,
            BATT = 5,
            INITIAL = 7,
        }


        /// <summary>
        /// Generator modes from 0 for off to 5 for DC; these codes differ from the
        /// GeneratorMainMask values further down.
        /// </summary>
        public enum Generator : byte
        {
            Generator_OFF = 0,
            Generator_125_1 = 1,
            Generator_125_05 = 2,
            Generator_150_1 = 3,
            Generator_150_05 = 4,
            Generator_DC = 5,
        }

        public enum CorrectionResistanceOfMultimeter
        {
            None = 0,
            InputVoltageAC = 1,
        }

        public enum Relay
        {
            Relay_S = 0,
            Relay_H = 1,
        }

        public enum MainMuxMask : byte
        {
            InputChannelMux = 0,
            GainMux = 1,
            IntegrationMux = 2,
            RelayMux = 3,
        }

        public enum InputChannelMuxMask : byte
        {
            Input_H = 0,
            Input_S = 1,
            Input_ZeroU = 2,
            Input_IAC = 3,
            Input_IDC = 4,
            Input_ZeroIDC = 5,
            Input_NotUse = 6,
            Input_ZeroIAC = 7,
        }

        public enum GainMuxMask : byte
        {
            Gain0 = 0,
            Gain1 = 1,
            Gain2 = 2,
            Gain3 = 3,
        }

        public enum IntegrationMuxMask : byte
        {
            Integration = 0,
            Deintegration = 1,
            Zeroing = 2,
            NotUse = 3,
        }

        /// <summary>
        /// The combined members are bit unions: K1_Z1 is 1|2 = 3 and K1_Z2 is 1|4 = 5; Z1 and Z2
        /// never appear together.
        /// </summary>
        public enum RelayMuxMask : byte
        {
            None = 0,
            K1 = 1,
            Z1 = 2,
            K1_Z1 = 3,
            Z2 = 4,
            K1_Z2 = 5,
        }


        public enum IntegratorMainMask
        {
            IntegratorTime_33ms = 0,
            IntegratorTime_40ms = 1,
            IntegratorTime_100ms = 2,
            IntegratorTime_120ms = 3,
        }

        /// <summary>
        /// For the 33 ms and 100 ms times only DC and the 150 Hz value of 2 are declared; for 40 ms
        /// and 120 ms only DC and the 125 Hz value of 1 are declared.
        /// </summary>
        public enum GeneratorMainMaskForIntegrator33ms
        {
            GeneratorDC = 0,
            Generator150Hz = 2,
        }
        public enum GeneratorMainMaskForIntegrator40ms
        {
            GeneratorDC = 0,
            Generator125Hz = 1,
        }
        public enum GeneratorMainMaskForIntegrator100ms
        {
            GeneratorDC = 0,
            Generator150Hz = 2,
        }
        public enum GeneratorMainMaskForIntegrator120ms
        {
            GeneratorDC = 0,
            Generator125Hz = 1,
        }
    }
}
