/*
 * Keithley 6485 frame builder that adds one shared static Keithley6485DecimalFormatInfo, created
 * once with the type and handed out by the Format property.
 */
namespace Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485
{
    #region Using


    using Telbetor.Devices.Communication;
    using Telbetor.Utilities;

    #endregion Using




    /// <summary>
    /// Класс формирования фреймов для амперметра Keithley6485.
    /// </summary>
    public class Keithley6485FrameBuilder : DeviceCommunicationFrameBuilder
    {

        internal static Keithley6485DecimalFormatInfo Format
        {
            get { return s_Format; }
        }
        static Keithley6485DecimalFormatInfo s_Format = new Keithley6485DecimalFormatInfo();
    }
}
