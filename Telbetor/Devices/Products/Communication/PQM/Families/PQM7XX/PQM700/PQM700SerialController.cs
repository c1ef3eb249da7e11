/*
 * Exposes CMRR and offset measurements of a PQM700 through its serial controller. Each call passes
 * the chosen channel to the serial communication object, which sends the command and returns the
 * measured float.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Collections;
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.PQM700
{
    public abstract class PQM700SerialController<TSerialPortCommunication, TFrameBuilder>: PQMDeviceSerialController<TSerialPortCommunication, TFrameBuilder>, IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController
    where TSerialPortCommunication: PQM700SerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder: PQM700FrameBuilder, new()
    {
        #region Controller Testability

        /// <summary>
        /// Выполнить измерение КОСС
        /// </summary>
        public float MeasureCMRR(MeasureChannelEnum measureChannel)
        {
            // The enum's numeric value is sent as the channel byte, and the cast keeps only its
            // low 8 bits.
            return SerialCommunication.MeasureCMRR((byte)measureChannel);
        }

        /// <summary>
        /// Выполнить измерение смещения(Offset)
        /// </summary>
        public float MeasureOffset(MeasureChannelEnum measureChannel)
        {
            return SerialCommunication.MeasureOffset((byte)measureChannel);
        }

        #endregion
    }
}
