using System;
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Major.Properties;

// ReSharper disable PossibleMultipleEnumeration
namespace Telbetor.Devices.Products.Major.PAT.PAT10.METROEasiPAT10
{
    /// <summary>
    /// Модель устройства METRO EasiPAT10.
    /// </summary>
    [System.SerializableAttribute()]
    [ComponentDataStoragePlace("METROEasiPAT10")]
    public class METROEasiPAT10 : PAT10Pattern<METROEasiPAT10SerialController, MetroIPAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
        /// <summary>
        /// Возвращает системный идентификатор устройства.
        /// </summary>
        public override int DeviceSystemId { get { return 61; } }

        /// <summary>
        /// Возвращает значение, определяющее название.
        /// </summary>
        public override string Name { get { return Resources.METROEasiPAT10; } }

        /// <summary>
        /// Имя микропрограммы выбранного устройства.
        /// </summary>
        public override string GetFirmwareFileName(string deviceTypes)
        {
            // The same file name is returned whatever deviceTypes holds. Like EasiPAT2, this model
            // uses the Metro communication class, and its system ID, 61, sits just below
            // EasiPAT2's 62.
            return "firmwareEasiPat10.hex";
        }
    }    
}
