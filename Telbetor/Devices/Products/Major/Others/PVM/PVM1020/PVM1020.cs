/*
 * Registers the PVM1020 device on the shared PVM device pattern and binds it to
 * PVM1020SerialController. Beyond that, it only supplies a fixed system identifier and a localized
 * display name.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Plugins.Bootstraps;
using Telbetor.Devices.Properties;
using Telbetor.Devices.Loggers;
using Telbetor.SF;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020;


namespace Telbetor.Devices.Products.Major.Others.PVM.PVM1020
{
    /// <summary>
    /// Класс, описывающий устройство PVM1020.
    /// </summary>
    [ComponentDataStoragePlace("PVM1020")]
    public class PVM1020 : PVMPattern<PVM1020SerialController>
    {
        #region Конструктор

        /// <summary>
        /// Создание экземпляра.
        /// </summary>
        public PVM1020()
            : base()
        { }

        #endregion

        #region Свойства

        /// <summary>
        /// Идентификатор устройства/плагина.
        /// </summary>
        public override int DeviceSystemId
        {
            get
            {
                 // The same constant for every instance. PVM1021 is built on the same pattern and
                 // uses 0x90, so the two device classes differ only here and in Name.
                 return 0x5A;
            }
        }

        /// <summary>
        /// Наименование устройства/плагина.
        /// </summary>
        public override string Name
        {
            get
            {
               // Properties resolves to the PVM project's resources. Each call looks the name up
               // again, in the current UI culture unless Resources.Culture is set.
               return Properties.Resources.PVM1020;
            }
        }

        #endregion
    }
}
