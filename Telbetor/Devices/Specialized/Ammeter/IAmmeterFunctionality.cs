/*
 * Declares what an ammeter controller offers: single AC or DC current readings, tables of readings
 * taken with range, filter, rate, averaging and buffer-size settings, and zero correction for a
 * chosen range.
 */
using Telbetor.Devices.Measurements;

namespace Telbetor.Devices.Specialized.Ammeter
{
    public interface IAmmeterFunctionality
    {
        double GetCurrentAC();
        double GetCurrentDC();
        MeasurmentDataResult GetTableCurrentAC(AmmeterCurrentRangeDecoder range, AmmeterMedianFilterDecoder medianFilter, AmmeterControlDigitalFilterDecoder digitalFilter, byte rate, byte averCount, ushort bufferSize);
        MeasurmentDataResult GetTableCurrentDC(AmmeterCurrentRangeDecoder range, AmmeterMedianFilterDecoder medianFilter, AmmeterControlDigitalFilterDecoder digitalFilter, byte rate, byte averCount, ushort bufferSize);
        void SetZerroCorrection(AmmeterCurrentRangeDecoder range);
    }
}
