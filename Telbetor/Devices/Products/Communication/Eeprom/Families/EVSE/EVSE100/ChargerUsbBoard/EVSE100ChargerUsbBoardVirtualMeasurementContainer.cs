using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard;

/// <summary>
/// Класс для создания виртуального набора измерений
/// </summary>
public class EVSE100ChargerUsbBoardVirtualMeasurementContainer
{
    /// <summary>
    /// Результирующий сет измерений(контейнер),который будет возвращать стенд
    /// </summary>
    public MeasurementsContainer MeasurementsContainer { get; private set; } = new MeasurementsContainer(new byte[] { });

    /// <summary>
    /// Конструктор данного дополнительного класса,в данном случае применяется для наполнения контейнера измерений начальными значениями,которые будут валидные для всех уровней в режиме Pilot
    /// </summary>
    public EVSE100ChargerUsbBoardVirtualMeasurementContainer()
    {
        // These start values apply to every level in Pilot mode. The sbyte and byte casts set the
        // stored boxed type.
        MeasurementsContainer.ContainerResults
            .Add(IdValueEnum.PilotMaxAmperage, (sbyte)100);
        MeasurementsContainer.ContainerResults
            .Add(IdValueEnum.GeneralPilotStatus, (byte)0);
        MeasurementsContainer.ContainerResults
            .Add(IdValueEnum.Proximity, (byte)0);
    }

    /// <summary>
    /// Метод для получения контейнера измерений
    /// </summary>
    /// <returns>Контейнер измерений</returns>
    public MeasurementsContainer GetMeasurementContainer()
    {
        return MeasurementsContainer;
    }

    /// <summary>
    /// Метод настройки события для EVSE 100, ничего не делает
    /// </summary>
    /// <param name="eventContainer">Контейнер события</param>
    public void SetEvent(EventContainer eventContainer)
    {
    }
}
