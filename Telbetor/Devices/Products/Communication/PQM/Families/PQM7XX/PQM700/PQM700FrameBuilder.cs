namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.PQM700
{
    public class PQM700FrameBuilder : PQMDeviceFrameBuilder
    {
        #region Create

        /// <summary>
        /// Создание фрейма команды 0xD0 - измерение КОСС(CMRR)
        /// </summary>
        internal byte[] CreateMeasureCMRRFrame(byte measureChannel)
        {
            // The one-byte payload is the measurement channel number.
            var buffer = new byte[1];
            buffer[0] = measureChannel;

            return CreateFrame(0xD0, buffer);
        }

        /// <summary>
        /// Создание фрейма команды 0xD2 - измерение смещения(Offset) 
        /// </summary>
        internal byte[] CreateMeasureOffsetFrame(byte measureChannel)
        {
            var buffer = new byte[1];
            buffer[0] = measureChannel;

            return CreateFrame(0xD2, buffer);
        }

        #endregion
    }
}
