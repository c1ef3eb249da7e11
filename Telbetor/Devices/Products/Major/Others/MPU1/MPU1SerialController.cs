using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;


namespace Telbetor.Devices.Products.Major.Others.MPU1
{
    /// <summary>
    /// Описывает параметры и алгоритмы экземпляра класса "Реализация связи с устройством через последовательный порт RS232"
    /// </summary>
    [ComponentDescription(nameof(Resources.CID_MPU1SerialController))]
    [ComponentDataStoragePlace(nameof(MPU1SerialController))] 
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Forever)]
    public class MPU1SerialController : OfflineDeviceSerialController
    {
    }
}
