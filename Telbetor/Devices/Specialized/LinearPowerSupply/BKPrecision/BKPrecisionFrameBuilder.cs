using System;
using System.Globalization;
using System.Text;
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.BKPrecision
{
    /// <summary>
    /// Fixed invariant format so numbers are always written with a '.' separator, whatever the
    /// machine culture.
    /// </summary>
    internal class BKPrecisionDecimalFormatInfo
    {
        #region Constructors

        internal BKPrecisionDecimalFormatInfo()
        {
            _numberFormatInfo = new NumberFormatInfo()
            {
                NumberDecimalDigits = 2,
                NumberDecimalSeparator = "."
            };
        }

        #endregion

        #region Public members

        internal NumberFormatInfo NumberFormatInfo
        {
            get { return _numberFormatInfo; }
        }

        #endregion

        #region Private members

        private NumberFormatInfo _numberFormatInfo;

        #endregion
    }

    public class BKPrecisionFrameBuilder : DeviceCommunicationFrameBuilder
    {
        #region Internal Members

        internal static BKPrecisionDecimalFormatInfo Format
        {
            get { return s_Format; }
        }
        

        /// <summary>
        /// Создает последовательность байт, устанавливающую режим дистанционного управления.
        /// </summary>
        /// <returns>Последовательность байт, устанавливающую режим дистанционного управления</returns>
        internal byte[] CreateSetRemoteFrame()
        {
            return CreateCompleteFrame("SYST:REM\n");
        }

        /// <summary>
        /// Creates field byte sequence defining output voltage.
        /// </summary>
        /// <returns>Field byte sequence defining output voltage.</returns>
        internal byte[] CreateSetVoltageFrame(double voltage)
        {
            // Accepted range 0..32 V; values outside throw before anything is sent.
            if (voltage >= 0 && voltage <= 32)
            {
                // N2 rounds to two decimals, e.g. 12.345 is sent as "VOLT 12.35\n".
                return CreateCompleteFrame("VOLT " + voltage.ToString("N2", s_Format.NumberFormatInfo) + "\n");
            }
            else
            {
                throw new ArgumentOutOfRangeException("voltage");
            }
        }

        /// <summary>
        /// Создает последовательность байт, требующую текущее выходное напряжение используемого канала.
        /// </summary>
        /// <returns>Последовательность байт, требующую текущее выходное напряжение используемого канала.</returns>
        internal byte[] CreateOutVoltageFrame()
        {
            return CreateCompleteFrame("MEAS:SCAL:VOLTage:DC?\n");
        }

        internal byte[] CreateSetCurrentFrame(double current)
        {
            // Written in negated form so that NaN also fails and is rejected; valid range is 0..3
            // A.
            if(!(current >= 0) || !(current <= 3))
            {
                throw new ArgumentOutOfRangeException("BKPrecisionFrameBuilder current: " + current);
            }

            return CreateCompleteFrame("CURR " + current.ToString("N2", s_Format.NumberFormatInfo) + "\n");
        }

        /// <summary>
        /// Создает последовательность байт, требующую текущйй выходной ток используемого канала.
        /// </summary>
        /// <returns>Последовательность байт, требующую текущий выходной ток используемого канала.</returns>
        internal byte[] CreateOutCurrentFrame()
        {
            return CreateCompleteFrame("MEAS:SCAL:CURRent:DC?\n");
        }

        /// <summary>
        /// Создает последовательность байт, устанавливающую состояние подачи напряжения на все выходы.
        /// </summary>
        /// <param name="state">режим подачи напряжения</param>
        /// <returns>Последовательность байт, устанавливающую состояние подачи напряжения на все выходы.</returns>
        internal byte[] CreateSetAllOutputStateFrame(bool state)
        {
            return CreateCompleteFrame("OUTP:ALL " + (state ? "ON" : "OFF") + "\n");
            
        }

        /// <summary>
        /// Создает последовательность байт, устанавливающую активным требуемый канал.
        /// </summary>
        /// <returns>Последовательность байт, устанавливающую активным требуемый канал.</returns>
        internal byte[] CreateSetChennelFrame(int channel)
        {
            // Only channels 1 to 3 are accepted; e.g. 2 yields "INST:SEL CH2\n".
            if(channel >= 1 && channel <= 3)
            {
                return CreateCompleteFrame("INST:SEL CH" + channel + "\n");
            }
            else
            {
                throw new ArgumentOutOfRangeException("channel");
            }

            
                
        }

        /// <summary>
        /// Создает последовательность байт, требующую имя устройства.
        /// </summary>
        /// <returns>Последовательность байт, требующая имя устройства.</returns>
        internal byte[] CreateGetIdentFrame()
        {
            return CreateCompleteFrame("*IDN?\n");
        }

        #endregion
        #region Private Members

        /// <summary>
        /// Commands are plain ASCII; each caller appends the '\n' terminator itself.
        /// </summary>
        private byte[] CreateCompleteFrame(string frameData)
        {
            return Encoding.ASCII.GetBytes(frameData);
        }

        #endregion

        /// <summary>
        /// The only available .ctor. 
        /// </summary>
        public BKPrecisionFrameBuilder()
        {
        }

        /// <summary>
        /// Shared by the frame builder and the reply parser, so sent and parsed numbers use the
        /// same format.
        /// </summary>
        private static BKPrecisionDecimalFormatInfo s_Format = new BKPrecisionDecimalFormatInfo();
        
        
    }
}
