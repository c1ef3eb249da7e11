/*
 * Estimates how long a LoRa transmission takes from the radio settings. Both public DELAY
 * overloads replace any null setting with the matching P2P default, compute a time per unit with
 * TreLoRa, and multiply that time by data. SendLoRaP2PPacket passes the length of its AT frame as
 * data and sleeps for the result.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa
{
    public static class LoRaDelayCalculator
    {
        /// <summary>
        /// With spreading factor 7, bandwidth 250, code rate 1 and preamble 8, the steps give
        /// 0.512, then 0.512 × 5.2 = 2.6624, then 2.6624 + 12.25 × 2.6624 / 4 = 10.816. The
        /// division is done in double, so a bandwidth of 0 gives infinity rather than an exception.
        /// </summary>
        private static double TreLoRa(uint freq, uint spreadFactor, uint bandwith, uint codeRate, uint preamble)
        {
            // Symbol time in ms (bandwidth in kHz): SF7 at bandwidth 250 gives 128 / 250 = 0.512
            // before the later factors are applied.
            var result = Math.Pow(2, spreadFactor) / bandwith;
            // Multiplication binds first, so this adds 4.2 to codeRate.
            result *= codeRate + 4 * 1.05;
            // The preamble term is scaled by the result so far, so it grows with both the preamble
            // length and the code rate.
            result += (preamble + 4.25) * result / 4;
            return result;
        }

        private static double DelayLoRa(double trel)
        {
            return 4.5 * trel;
        }

        /// <summary>
        /// Overload for raw numbers: the values go straight into the formula, so they must already
        /// be in the units TreLoRa expects. Null arguments take the enum defaults converted to
        /// uint.
        /// </summary>
        public static double DELAY(int data, uint? freq = null, uint? factor = null, uint? bandwith = null, uint? codeRate = null, uint? length = null) 
        {
            DELAY(freq, factor, bandwith, codeRate, length, out uint freqFinal, out uint factorFinal, out uint bandFinal, out uint rateFinal, out uint lengthFinal);

            // data scales the time per unit linearly: 0 gives 0, and a negative count gives a
            // negative delay.
            return TreLoRa(freqFinal, factorFinal, bandFinal, rateFinal, lengthFinal) * data;
        }

        /// <summary>
        /// Overload for enum values: the numeric value of each member is what reaches the formula.
        /// </summary>
        public static double DELAY(int data, P2PFreq? freq = null, P2PSpreadingFactor? factor = null, P2PBandwidth? bandwith = null, P2PCodeRate? codeRate = null, P2PPreambleLength? length = null)
        {
            DELAY(freq, factor, bandwith, codeRate,length, out uint freqFinal, out uint factorFinal, out uint bandFinal, out uint rateFinal, out uint lengthFinal);

            return TreLoRa(freqFinal, factorFinal, bandFinal, rateFinal, lengthFinal) * data;
        }

        private static void DELAY(
            P2PFreq? freq, 
            P2PSpreadingFactor? factor, 
            P2PBandwidth? bandwith, 
            P2PCodeRate? codeRate,
            P2PPreambleLength? length,
            out uint freqFinal, 
            out uint factorFinal,
            out uint bandFinal,
            out uint rateFinal,
            out uint lengthFinal)
        {
            // Each missing setting falls back to the default member of its enum, cast to uint.
            freqFinal = freq == null ? (uint)P2PFreq.Freq_Default : (uint)freq.Value;
            factorFinal = factor == null ? (uint)P2PSpreadingFactor.Factor_Default : (uint)factor.Value;
            bandFinal = bandwith == null ? (uint)P2PBandwidth.Bandwidth_Default : (uint)bandwith.Value;
            rateFinal = codeRate == null ? (uint)P2PCodeRate.CodeRate_Default : (uint)codeRate.Value;
            lengthFinal = length == null ? (uint)P2PPreambleLength.Length_Default : (uint)length.Value;
        }

        private static void DELAY(uint? freq, uint? factor, uint? bandwith, uint? codeRate, uint? length, out uint freqFinal, out uint factorFinal, out uint bandFinal, out uint rateFinal, out uint lengthFinal)
        {
            // Same fallback as the enum version, except that values given as numbers are used
            // unchanged.
            freqFinal = freq == null ? (uint)P2PFreq.Freq_Default : freq.Value;
            factorFinal = factor == null ? (uint)P2PSpreadingFactor.Factor_Default : factor.Value;
            bandFinal = bandwith == null ? (uint)P2PBandwidth.Bandwidth_Default : bandwith.Value;
            rateFinal = codeRate == null ? (uint)P2PCodeRate.CodeRate_Default : codeRate.Value;
            lengthFinal = length == null ? (uint)P2PPreambleLength.Length_Default : length.Value;
        }
    }


}
