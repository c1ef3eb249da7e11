using Telbetor.Devices.CrossDevice;

namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.AZP3
{
    /// <summary>
    /// Класс сериал-порта для Азп3 (ВВ)
    /// </summary>
    public class Azp3DecadeHvSerialCommunication : CrossSerialCommunication<Azp3DecadeHvFrameBuilder>
    {
        /// <summary>
        /// Name used to pick this device out among the connected serial devices. It must match what
        /// the device reports.
        /// </summary>
        public override string DeviceNameToSearch
        {
            get { return "Azp3DecadeHvDevice"; }
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public Azp3DecadeHvSerialCommunication()
        {
        }
    }
}
