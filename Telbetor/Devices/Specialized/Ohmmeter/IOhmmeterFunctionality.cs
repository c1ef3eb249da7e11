/*
 * Declares ohmmeter operations. Single readings come back as MeasurmentPair, and a table of
 * readings comes back as MeasurmentDataResult.
 */
namespace Telbetor.Devices.Specialized.Ohmmeter
{
    using Telbetor.Devices.Measurements;

    public interface IOhmmeterFunctionality
    {
        MeasurmentPair GetResistance();
        /// <summary>
        /// numberOfReadings is a byte, so one call asks for at most 255 readings.
        /// </summary>
        MeasurmentDataResult GetTableResistance(
            OhmmeterResistanceRangeDecoder range, OhmmeterDisplayResolutionDecoder resolution, OhmmeterAnalogFilterDecoder analogFilter, byte numberOfReadings);
        MeasurmentPair GetResistance4W(bool twoDirection);
        void SetZerroCorrection();
        void Reset();
    }
}
