/*
 * Describes the PAT2 device model as a PAT10Pattern bound to PAT2SerialController and the plain
 * PAT10SerialPortCommunication with PAT10FrameBuilder. It adds only fixed identity data: system
 * identifier 56, the localised name from Resources.PAT2, and its firmware file name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Major.Properties;

// ReSharper disable PossibleMultipleEnumeration
namespace Telbetor.Devices.Products.Major.PAT.PAT10.PAT2    
{
    /// <summary>
    /// Модель устройства PAT2.
    /// </summary>
    [SuppressMessage("ReSharper", "StringLiteralTypo")]
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    [SuppressMessage("ReSharper", "CommentTypo")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
    [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    [Serializable]
    [ComponentDataStoragePlace("PAT2")]
    public class PAT2 : PAT10Pattern<PAT2SerialController, PAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
        /// <summary>
        /// Возвращает системный идентификатор устройства.
        /// </summary>
        public override int DeviceSystemId { get { return 56; } }

        /// <summary>
        /// Возвращает значение, определяющее название.
        /// </summary>
        public override string Name { get { return Resources.PAT2; } }

        /// <summary>
        /// Имя микропрограммы выбранного устройства.
        /// </summary>
        public override string GetFirmwareFileName(string deviceTypes)
        {
            // The deviceTypes argument is not read, so the same firmwarePat2.hex name comes back
            // for null, empty or any other argument.
            return "firmwarePat2.hex";
        }
    }
}
