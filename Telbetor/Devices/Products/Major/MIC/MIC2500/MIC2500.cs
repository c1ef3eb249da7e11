using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2500;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC2500;

[ComponentDataStoragePlace(nameof(MIC2500))]
public partial class MIC2500 : Product<MIC2500SerialController>, IDiscoverableDeviceController, IUncertaintyOfMeasurement
{
    /// <summary>
    /// MIC2500 derives from Product rather than the EEPROM pattern, so it offers only discovery and
    /// uncertainty.
    /// </summary>
    public override string Name => Resources.MIC2500;

    public override int DeviceSystemId => 16;


    /// <summary>
    ///     Определяет найдено ли подключенное оборудованние
    ///     Фоновый режим
    /// </summary>
    /// <returns>Результат</returns>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        // The background and foreground discovery calls are forwarded separately, and the caller
        // chooses which one to use.
        return Realizer.ObtainDeviceDiscoveryParametersInBackground();
    }

    /// <summary>
    ///     Определить подключенное оборудование по его уникальному имени
    /// </summary>
    /// <returns>Результат</returns>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        return Realizer.ObtainDeviceDiscoveryParameters();
    }

    /// <summary>
    ///     Получить имя устройства
    /// </summary>
    /// <returns>Имя устройства этого класса</returns>
    public string ObtainDeviceName()
    {
        return Realizer.ObtainDeviceName();
    }
}
