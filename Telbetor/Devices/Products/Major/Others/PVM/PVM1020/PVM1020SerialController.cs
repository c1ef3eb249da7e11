using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020;
using Telbetor.Devices.Loggers;
using Telbetor.Devices.Properties;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enums;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Others.PVM.PVM1020
{
    /// <summary>
    /// Класс, описывающий контроллер управления последовательным
    /// портом устройства PVM1020
    /// </summary>
    [ComponentDataStoragePlace("PVM1020SerialController")]
    [ComponentDescription("CID_PVM1020SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnOpen)]
    public class PVM1020SerialController : PVM1020PatternSerialController
    {
        #region Конструкторы

        /// <summary>
        /// Создание экземпляра
        /// </summary>
        public PVM1020SerialController()
            : base()
        { }

        #endregion
    }
}
