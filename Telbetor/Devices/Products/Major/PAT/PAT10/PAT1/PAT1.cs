/*
 * Describes the PAT1 device model as a PAT10Pattern bound to PAT1SerialController and to the plain
 * PAT10SerialPortCommunication over PAT10FrameBuilder. The shared generic types supply the
 * controller and communication behaviour. This class adds only fixed identity data: system
 * identifier 55, a localised name read from Resources.PAT1, and a firmware file name. "PAT1" is
 * the key given to ComponentDataStoragePlace, and the controller class is given its own separate
 * key.
 */
using System;
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Major.Properties;

// ReSharper disable PossibleMultipleEnumeration
namespace Telbetor.Devices.Products.Major.PAT.PAT10.PAT1
{
    /// <summary>
    /// Модель устройства PAT1.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "StringLiteralTypo")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "IdentifierTypo")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "CommentTypo")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "InconsistentNaming")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "UseObjectOrCollectionInitializer")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "UseObjectOrCollectionInitializer")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "StringLiteralTypo")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "IdentifierTypo")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "CommentTypo")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "InconsistentNaming")]
    [ComponentDataStoragePlace("PAT1")]
    public class PAT1 : PAT10Pattern<PAT1SerialController, PAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
        /// <summary>
        /// Возвращает системный идентификатор устройства.
        /// </summary>
        public override int DeviceSystemId { get { return 55; } }

        /// <summary>
        /// Возвращает значение, определяющее название.
        /// </summary>
        public override string Name { get { return Resources.PAT1; } }

        /// <summary>
        /// Имя микропрограммы выбранного устройства.
        /// </summary>
        public override string GetFirmwareFileName(string deviceTypes)
        {
            // The deviceTypes argument is never read, so every call returns this one name, whether
            // the argument is null, empty or any other string. A PAT1 model therefore always maps
            // to firmwarePat1.hex.
            return "firmwarePat1.hex";
        }
    }
}
