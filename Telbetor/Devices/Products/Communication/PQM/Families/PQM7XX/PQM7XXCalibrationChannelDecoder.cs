/*
 * Builds a calibration channel decoder whose Index is the numeric value of the channel enum, cast
 * to a byte.
 */
using System;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX
{
    public class PQM7XXCalibrationChannelDecoder:CalibrationChannelDecoder
    {
        public PQM7XXCalibrationChannelDecoder(CalibrationChannelEnum calibrationChannelEnum)
        {
            Index = (byte) calibrationChannelEnum;
        }
    }
}
