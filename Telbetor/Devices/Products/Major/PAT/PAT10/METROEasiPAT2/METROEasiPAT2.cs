using System;
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Major.Properties;

// ReSharper disable PossibleMultipleEnumeration
namespace Telbetor.Devices.Products.Major.PAT.PAT10.METROEasiPAT2
{
    /// <summary>
    /// Модель устройства METRO EasiPAT2.
    /// </summary>
    [System.SerializableAttribute()]
    [ComponentDataStoragePlace("METROEasiPAT2")]
    public class METROEasiPAT2 : PAT10Pattern<METROEasiPAT2SerialController, MetroIPAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
        /// <summary>
        /// Возвращает системный идентификатор устройства.
        /// </summary>
        public override int DeviceSystemId { get { return 62; } }

        /// <summary>
        /// Возвращает значение, определяющее название.
        /// </summary>
        public override string Name { get { return Resources.METROEasiPAT2; } }

        /// <summary>
        /// Имя микропрограммы выбранного устройства.
        /// </summary>
        public override string GetFirmwareFileName(string deviceTypes)
        {
            // The same file name is returned whatever deviceTypes holds. This model communicates
            // through MetroIPAT10SerialPortCommunication rather than the plain PAT10 communication
            // class, yet it keeps the shared EEPROM address table.
            return "firmwareEasiPat2.hex";
        }
    }    
}
