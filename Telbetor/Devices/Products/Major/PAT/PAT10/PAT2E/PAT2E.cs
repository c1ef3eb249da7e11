using System;
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Major.Properties;

// ReSharper disable PossibleMultipleEnumeration
namespace Telbetor.Devices.Products.Major.PAT.PAT10.PAT2E
{
    /// <summary>
    /// Модель устройства PAT2E.
    /// </summary>
    [System.SerializableAttribute()]
    [ComponentDataStoragePlace("PAT2E")]
    public class PAT2E : PAT10Pattern<PAT2ESerialController, PAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
        /// <summary>
        /// Возвращает системный идентификатор устройства.
        /// </summary>
        public override int DeviceSystemId { get { return 57; } }

        /// <summary>
        /// Возвращает значение, определяющее название.
        /// </summary>
        public override string Name { get { return Resources.PAT2E; } }

        /// <summary>
        /// Имя микропрограммы выбранного устройства.
        /// </summary>
        public override string GetFirmwareFileName(string deviceTypes)
        {
            // The same file name is returned whatever deviceTypes holds. PAT2E has its own
            // firmware file, separate from PAT2, even though both use the same controller layout.
            return "firmwarePat2e.hex";
        }
    }
}
