/*
 * Two calibration measurements, CMRR and offset. Each takes one MeasureChannelEnum channel and
 * returns a single float reading.
 */
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.PQM700
{
    public interface IPQM700CalibrationOperation
    {
        /// <summary>
        /// Measure CMRR
        /// </summary>
        float MeasureCMRR(MeasureChannelEnum measureChannel);

        /// <summary>
        /// Measure offset
        /// </summary>
        float MeasureOffset(MeasureChannelEnum measureChannel);
    }
}
