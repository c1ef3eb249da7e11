/*
 * Provides the alternating-current members of the picoammeter controller by refusing them. Each
 * throws NotImplementedException whose message puts the device name in brackets before the
 * out-of-range text.
 */
using System;
using System.Globalization;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.Ammeter.Picoammeter
{
    /// <summary>
    /// The picoammeter measures direct current only; the AC members of IAmmeterFunctionality are
    /// refused.
    /// </summary>
    public partial class Keithley6485SerialController
    {
        public double GetCurrentAC()
        {
            throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "[{0}]{1}", Device.Name, Resources.E_DeviceOutOfRange));
        }

        /// <summary>
        /// No argument is read: range, filters, rate, averaging count and buffer size are all
        /// ignored before the throw.
        /// </summary>
        public MeasurmentDataResult GetTableCurrentAC(AmmeterCurrentRangeDecoder range, AmmeterMedianFilterDecoder medianFilter,
            AmmeterControlDigitalFilterDecoder digitalFilter, byte rate, byte averCount, ushort bufferSize)
        {
            throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "[{0}]{1}", Device.Name, Resources.E_DeviceOutOfRange));
        }
    }
}
