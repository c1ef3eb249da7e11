using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.Multimeter.Rigol
{
    /// <summary>
    /// Класс, выполняющий упаковку и распаковку сообщений для обмена данными между прибором и контроллером
    /// </summary>
    public class RigolFrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// One shared format instance, created once per process and used by every Rigol reading
        /// parse.
        /// </summary>
        private static RigolDecimalFormatInfo s_Format = new RigolDecimalFormatInfo();

        internal static RigolDecimalFormatInfo Format
        {
            get { return s_Format; }
        }    
    }
}
