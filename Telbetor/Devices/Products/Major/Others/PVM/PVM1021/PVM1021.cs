/*
 * Registers the PVM1021 device on the shared PVM device pattern and binds it to
 * PVM1021SerialController. Apart from that, it contributes only a constant system identifier and a
 * localized name.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Plugins.Bootstraps;
using Telbetor.Devices.Properties;
using Telbetor.Devices.Loggers;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Others.PVM.PVM1021
{
    /// <summary>
    /// Класс, описывающий устройство PVM1021.
    /// </summary>
    [ComponentDataStoragePlace("PVM1021")]
    public class PVM1021 : PVMPattern<PVM1021SerialController>
    {
        #region Конструктор

        /// <summary>
        /// Создание экземпляра.
        /// </summary>
        public PVM1021()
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
                 // The same constant for every instance; PVM1020 uses 0x5A on the same base.
                 return 0x90;
            }
        }

        /// <summary>
        /// Наименование устройства/плагина.
        /// </summary>
        public override string Name
        {
            get
            {
               // Read from the PVM project resources on every access, following Resources.Culture
               // or, when that is null, the current UI culture.
               return Properties.Resources.PVM1021;
            }
        }

        #endregion
    }
}
