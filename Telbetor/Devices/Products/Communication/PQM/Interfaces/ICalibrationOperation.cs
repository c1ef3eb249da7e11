using Telbetor.Devices.Products.Communication.PQM.Enums;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.PQM.Interfaces
{
    /// <summary>
    /// Интерфейс операций с калибровочными параметрами
    /// </summary>
    public interface ICalibrationOperation
    {
        /// <summary>
        /// Установка калибровочного канала
        /// </summary>
        void SetCalibrationChannel(CalibrationChannelDecoder calibrationChannelDecoder);

        /// <summary>
        /// Returns one float measured on the given channel.
        /// </summary>
        float MeasureCalibrationParameter(MeasureChannelEnum measureChannel);

        /// <summary>
        /// The channel list can differ by device; use it before calling
        /// MeasureCalibrationParameter.
        /// </summary>
        List<MeasureChannelEnum> GetListMeasureChannels();

        /// <summary>
        /// Tells whether the device reports the PP supply type.
        /// </summary>
        bool ExistsPpSupplyType();
    }
}
