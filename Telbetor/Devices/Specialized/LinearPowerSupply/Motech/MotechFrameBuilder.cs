/*
 * Builds ASCII command frames for a two-track power supply. Each builder checks its arguments and
 * writes a command word (VSET, ISET, VOUT, IOUT, OUT, TRACK, MODEL or VERSION). It adds the track
 * digit or value, and CreateCompleteFrame then appends the two-byte terminator. Numeric values are
 * formatted through one static MotechDecimalFormatInfo shared by every instance, so the decimal
 * separator is a dot whatever the thread culture. The builders keep no other state, so they can be
 * called in any order.
 */
using System;
using System.Globalization;
using System.Text;
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Motech
{
    /// <summary>
    /// Строитель кадров для контроллера.
    /// </summary>
    /// <remarks>
    /// Используется как минимум в классе контроллера.
    /// </remarks>
    public class MotechFrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// Получает разделитель для кадра. Формат разделителей и дробных цифр используемых в кадре.
        /// </summary>
        internal static MotechDecimalFormatInfo Format
        {
            // Returns the one shared instance created by the static field initializer; it does not
            // build a new one on each call.
            get { return s_Format; }
        }

        #region Кадры команд сетевого взаимодействия.

        /// <summary>
        /// Создает установочный кадр для заданного трека.
        /// Напряжение.
        /// </summary>
        internal byte[] CreateSetVoltageFrame(ushort track, double voltage)
        {
            // Voltage must lie in 0..32 inclusive. NaN fails both comparisons and ends at the
            // throw below, like any other out-of-range value.
            if ((voltage >= 0) && (voltage <= 32))
            {
                if ((track == 1) || (track == 2))
                {
                    string command = "VSET";
                    // The "N2" specifier fixes two decimals, and s_Format supplies the dot
                    // separator; for example, 12.5 becomes "12.50".
                    string param = voltage.ToString("N2", s_Format.NumberFormatInfo);
                    string tr = track.ToString(CultureInfo.InvariantCulture);
                    // The extra 1 in the capacity is for the space between the track digit and the
                    // value.
                    StringBuilder buf = new StringBuilder(1 + command.Length + param.Length + tr.Length);
                    buf.Append(command);
                    buf.Append(tr);
                    buf.Append(" ");
                    // For track 1 and 12.5 V the text is "VSET1 12.50", 11 characters.
                    buf.Append(param);
                    byte[] frame = new byte[buf.Length];
                    // ASCII maps each character to one byte, so buf.Length is also the byte count.
                    // The 11-character example becomes a 13-byte frame once the terminator is
                    // added.
                    Array.Copy(Encoding.ASCII.GetBytes(buf.ToString()), 0, frame, 0, buf.Length);
                    return CreateCompleteFrame(ref frame);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("track");
                }
            }
            throw new ArgumentOutOfRangeException("track");
        }

        /// <summary>
        /// Создает установочный кадр для заданного трека.
        /// Выходное напряжение.
        /// </summary>
        internal byte[] CreateOutVoltageFrame(ushort track)
        {
            if ((track == 1) || (track == 2))
            {
                string command = "VOUT";
                string tr = track.ToString(CultureInfo.InvariantCulture);
                // There is no separator between command and track here; track 2 gives "VOUT2",
                // five bytes before the terminator.
                byte[] frame = new byte[command.Length + tr.Length];
                Array.Copy(Encoding.ASCII.GetBytes(command), 0, frame, 0, command.Length);
                Array.Copy(Encoding.ASCII.GetBytes(tr), 0, frame, command.Length, tr.Length);
                return CreateCompleteFrame(ref frame);
            }
            throw new ArgumentOutOfRangeException("track");
        }

        /// <summary>
        /// Создает установочный кадр для заданного трека.
        /// Тока.
        /// </summary>
        internal byte[] CreateSetCurrentFrame(ushort track, double current)
        {
            // The check is written as negated comparisons, so NaN, which fails both, is rejected
            // along with values outside 0..3.
            if (!(current >= 0) || !(current <= 3))
            {
                throw new ArgumentOutOfRangeException("MotechFrameBuilder current: " + current.ToString());
            }
            if ((track != 1) && (track != 2))
            {
                throw new ArgumentOutOfRangeException("MotechFrameBuilder track: " + track.ToString());
            }
            string command = "ISET";
            // "N3" gives three decimals, one more than the voltage frame; 0.5 becomes "0.500", and
            // the frame text for track 1 is "ISET1 0.500".
            string param = current.ToString("N3", s_Format.NumberFormatInfo);
            string tr = track.ToString(CultureInfo.InvariantCulture);
            StringBuilder buf = new StringBuilder(1 + param.Length + command.Length + tr.Length);
            buf.Append(command);
            buf.Append(tr);
            buf.Append(" ");
            buf.Append(param);
            byte[] frame = new byte[buf.Length];
            Array.Copy(Encoding.ASCII.GetBytes(buf.ToString()), 0, frame, 0, buf.Length);
            return CreateCompleteFrame(ref frame);
        }

        /// <summary>
        /// Создает установочный кадр для заданного трека.
        /// Выходного тока.
        /// </summary>
        internal byte[] CreateOutCurrentFrame(ushort track)
        {
            if ((track == 1) || (track == 2))
            {
                string command = "IOUT";
                string tr = track.ToString(CultureInfo.InvariantCulture);
                byte[] frame = new byte[command.Length + tr.Length];
                Array.Copy(Encoding.ASCII.GetBytes(command), 0, frame, 0, command.Length);
                Array.Copy(Encoding.ASCII.GetBytes(tr), 0, frame, command.Length, tr.Length);
                return CreateCompleteFrame(ref frame);
            }
            throw new ArgumentOutOfRangeException("track");
        }

        /// <summary>
        /// Создает установочный кадр для заданного трека.
        /// Состояния выходов.
        /// </summary>
        internal byte[] CreateSetAllOutputStateFrame(bool state)
        {
            string command = "OUT";
            // Convert.ToByte maps true to 1 and false to 0, giving "OUT1" or "OUT0"; this builder
            // takes no track.
            string val = Convert.ToByte(state).ToString(CultureInfo.InvariantCulture);
            byte[] frame = new byte[command.Length + val.Length];
            Array.Copy(Encoding.ASCII.GetBytes(command), 0, frame, 0, command.Length);
            Array.Copy(Encoding.ASCII.GetBytes(val), 0, frame, command.Length, val.Length);
            return CreateCompleteFrame(ref frame);
        }

        /// <summary>
        /// Создает установочный кадр для заданного трека.
        /// Активного трека.
        /// </summary>
        internal byte[] CreateSetTrackFrame(ushort track)
        {
            // Accepts 0, 1 or 2, one more value than the other track builders allow; for example,
            // 0 gives "TRACK0".
            if ((track >= 0) && (track <= 2))
            {
                string command = "TRACK";
                string tr = track.ToString(CultureInfo.InvariantCulture);
                byte[] frame = new byte[command.Length + tr.Length];
                Array.Copy(Encoding.ASCII.GetBytes(command), 0, frame, 0, command.Length);
                Array.Copy(Encoding.ASCII.GetBytes(tr), 0, frame, command.Length, tr.Length);
                return CreateCompleteFrame(ref frame);
            }
            throw new ArgumentOutOfRangeException("track");
        }

        /// <summary>
        /// Создает кадр проверки модели.
        /// </summary>
        internal byte[] CreateCheckModelFrame()
        {
            // Query frames carry no argument, so the frame is the command text plus the
            // terminator.
            string command = "MODEL";
            byte[] frame = new byte[command.Length];
            Array.Copy(Encoding.ASCII.GetBytes(command), 0, frame, 0, command.Length);
            return CreateCompleteFrame(ref frame);
        }

        /// <summary>
        /// Создает кадр проверки версии.
        /// </summary>
        internal byte[] CreateCheckVersionFrame()
        {
            string command = "VERSION";
            byte[] frame = new byte[command.Length];
            Array.Copy(Encoding.ASCII.GetBytes(command), 0, frame, 0, command.Length);
            return CreateCompleteFrame(ref frame);
        }

        /// <summary>
        /// Converts the given protocol frame to complete frame.
        /// Appends a marker signaling end of frame.
        /// </summary>
        /// <param name="frameData">Frame to be completed.</param>
        /// <returns>Complete frame.</returns>
        private byte[] CreateCompleteFrame(ref byte[] frameData)
        {
            // Allocates two extra bytes for the terminator. The input is copied into a new array
            // rather than changed in place.
            byte[] completeFrame = new byte[frameData.Length + 2];
            Array.Copy(frameData, 0, completeFrame, 0, frameData.Length);
            // The terminator is written as LF followed by CR, in that order. For example, "MODEL"
            // becomes 7 bytes ending in 0x0A 0x0D.
            completeFrame[completeFrame.Length - 2] = (byte)'\n';
            completeFrame[completeFrame.Length - 1] = (byte)'\r';
            return completeFrame;
        }
        #endregion

        /// <summary>
        /// Формат разделителей и дробных цифр используемых в кадре.
        /// </summary>
        private static MotechDecimalFormatInfo s_Format = new MotechDecimalFormatInfo();
    }
}
