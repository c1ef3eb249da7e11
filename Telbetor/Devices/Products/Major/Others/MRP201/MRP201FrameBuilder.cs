namespace Telbetor.Devices.Products.Major.Others.MRP201
{
    using Telbetor.Security;

    /// <summary>
    /// MRP201 frames format.
    /// </summary>
    public class MRP201FrameBuilder : Communication.Eeprom.Families.MPI502.MPI502FrameBuilder
    {
        #region Methods

        /// <summary>
        /// Formation frame for test generate RCD current
        /// </summary>
        /// <returns>Frame for test generate RCD current.</returns>
        internal byte[] CreateTestGenerateRCDCurrent(byte shapePol, byte idn, byte mul, byte ctrl)
        {
                // The last two zero bytes are placeholders ahead of the appended CRC. The
                // resulting frame is 0x4B, subcommand 0x04, then four parameters.
                return StandardCrcHelper.AppendCrc(new byte[] { 0x4B, 0x04, shapePol, idn, mul, ctrl, 0x00, 0x00 });
        }

        /// <summary>
        /// Formation frame for Measure Ta Ia Tai.
        /// </summary>
        /// <returns>Frame for Measure Ta Ia Tai.</returns>
        internal byte[] CreateMeasureTaIaTai(byte measureType, byte shapePol, byte idn, byte mul, byte sel)
        {
            // Command 0x52 is followed by the measurement type and four parameters. The same
            // two-byte zero padding comes before the CRC.
            return StandardCrcHelper.AppendCrc(new byte[] { 0x52, measureType, shapePol, idn, mul, sel, 0x00, 0x00 });
        }

        /// <summary>
        /// Create frame Generate RCD current for calibratoin.
        /// </summary>
        /// <param name="current">Current.</param>
        /// <returns>Frame Generate RCD current for calibratoin.</returns>
        internal byte[] CreateCalibratonGenerateRCDCurrent(byte current)
        {
                // Subcommand 0x00 of command 0x4B sets a calibration current. It is a shorter
                // frame than the test generation frame built with the same command byte.
                return StandardCrcHelper.AppendCrc(new byte[] { 0x4B, 0x00, current, 0x00, 0x00 });
        }

        /// <summary>
        /// Create RCD Re measure frame
        /// </summary>
        /// <param name="channel">RCD Re noChannel.</param>
        /// <returns>Frame for RCD Re measure</returns>
        internal byte[] CreateRCDReMeasureFrame(byte channel)
        {
            // Command 0x55 takes only the channel byte ahead of the zero padding.
            return StandardCrcHelper.AppendCrc(new byte[] { 0x55, channel, 0x00, 0x00 });
        }

        /// <summary>
        /// When clearCounters is true, the second byte is 0x00; when it is false, the second byte
        /// is 0x01. The parameter documentation elsewhere describes the meaning the other way
        /// round.
        /// </summary>
        internal byte[] CreateCountersReadResetFrame(bool clearCounters)
        {
            // This is a 4-byte frame: command, mode and two zero bytes ahead of the CRC.
            byte[] read_reset = new byte[4];

            // index 0x1
            read_reset[0] = 0x46;

            // index 0x2
            if (clearCounters)
                read_reset[1] = 0x00;
            else
                read_reset[1] = 0x01;

            // The CRC is appended to the zero-padded frame, so padding and CRC together follow the
            // mode byte.
            return StandardCrcHelper.AppendCrc(read_reset);
        }

        #endregion
    }
}
