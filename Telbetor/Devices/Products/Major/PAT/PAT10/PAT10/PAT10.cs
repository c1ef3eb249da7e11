using System;
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Major.Properties;

// ReSharper disable PossibleMultipleEnumeration
namespace Telbetor.Devices.Products.Major.PAT.PAT10.PAT10 
{
    /// <summary>
    /// Модель устройства PAT10.
    /// </summary>
    [System.SerializableAttribute()]
    [ComponentDataStoragePlace("PAT10")]
    public class PAT10 : PAT10Pattern<PAT10SerialController, PAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
        /// <summary>
        /// Возвращает системный идентификатор устройства.
        /// </summary>
        public override int DeviceSystemId { get { return 58; } }

        /// <summary>
        /// Возвращает значение, определяющее название.
        /// </summary>
        public override string Name { get { return Resources.PAT10; } }

        /// <summary>
        /// Имя микропрограммы выбранного устройства.
        /// </summary>
        public override string GetFirmwareFileName(string deviceTypes)
        {
            // The same file name is returned whatever deviceTypes holds. This model shares its
            // name, PAT10, with both its namespace and the pattern family, so references to it
            // need to be fully qualified.
            return "firmwarePat10.hex";
        }
    }
}
