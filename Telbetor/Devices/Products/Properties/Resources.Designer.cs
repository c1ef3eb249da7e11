namespace Telbetor.Devices.Products.Properties;

/// <summary>
///     Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")
]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public class Resources
{
    #region Static Fields

    private static global::System.Resources.ResourceManager? resourceMan;

    private static global::System.Globalization.CultureInfo? resourceCulture;

    #endregion

    #region Constructors

    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources()
    {
    }

    #endregion

    #region Static Properties

    /// <summary>
    ///     Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (resourceMan == null)
            {
                var temp = new global::System.Resources.ResourceManager("Telbetor.Devices.Products.Properties.Resources",
                    typeof(Resources).Assembly);
                resourceMan = temp;
            }

            return resourceMan;
        }
    }

    /// <summary>
    ///     Перезаписывает свойство CurrentUICulture текущего потока для всех
    ///     обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo? Culture
    {
        get => resourceCulture;

        set => resourceCulture = value;
    }

    /// <summary>
    ///     Ищет локализованную строку, похожую на Плата головная.
    /// </summary>
    public static string C_ChargerUsbBoard => ResourceManager.GetString("C_ChargerUsbBoard", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Кросс-плата управления.
    /// </summary>
    public static string C_CrossControlBoard => ResourceManager.GetString("C_CrossControlBoard", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Измерительная плата.
    /// </summary>
    public static string C_MeasBoard => ResourceManager.GetString("C_MeasBoard", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Устройство занято.
    /// </summary>
    public static string E_DeviceIsBusy => ResourceManager.GetString("E_DeviceIsBusy", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Ошибка во время измерения.
    /// </summary>
    public static string E_ErrorDuringMeasure => ResourceManager.GetString("E_ErrorDuringMeasure", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Устройство находится в ошибочном состоянии.
    /// </summary>
    public static string E_ErrorState => ResourceManager.GetString("E_ErrorState", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Несоответствие данных.
    /// </summary>
    public static string E_IncorrectCoeffFileSize => ResourceManager.GetString("E_IncorrectCoeffFileSize", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Ошибка в индексе файла.
    /// </summary>
    public static string E_IncorrectCoeffIndex => ResourceManager.GetString("E_IncorrectCoeffIndex", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Ошибка чтения калиброванных шагов.
    /// </summary>
    public static string E_ReadCalibratedStepsError => ResourceManager.GetString("E_ReadCalibratedStepsError", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Ошибка во время записи калиброванных шагов.
    /// </summary>
    public static string E_WriteCalibratedStepsError => ResourceManager.GetString("E_WriteCalibratedStepsError", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Непрвильные параметры щипцов.
    /// </summary>
    public static string E_WrongClampsSettings => ResourceManager.GetString("E_WrongClampsSettings", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Неправильные настройки частоты.
    /// </summary>
    public static string E_WrongFrequencySettings => ResourceManager.GetString("E_WrongFrequencySettings", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Неправильный параметр.
    /// </summary>
    public static string E_WrongParamater => ResourceManager.GetString("E_WrongParamater", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Дата калибровки.
    /// </summary>
    public static string M_CalibrationDate => ResourceManager.GetString("M_CalibrationDate", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Постоянное напряжение, полярность -.
    /// </summary>
    public static string M_DCMINUS => ResourceManager.GetString("M_DCMINUS", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Постоянное напряжение, полярность +.
    /// </summary>
    public static string M_DCPLUS => ResourceManager.GetString("M_DCPLUS", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Получение дополнительной информации об устройстве....
    /// </summary>
    public static string M_GettingDeviceAdditionalInformations => ResourceManager.GetString("M_GettingDeviceAdditionalInformations", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Неполное измерение.
    /// </summary>
    public static string M_IncompleteMeasure => ResourceManager.GetString("M_IncompleteMeasure", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Некорректные настройки генератора.
    /// </summary>
    public static string M_IncorrectGeneratorSettings => ResourceManager.GetString("M_IncorrectGeneratorSettings", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Измерение....
    /// </summary>
    public static string M_Measure => ResourceManager.GetString("M_Measure", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на x0,5.
    /// </summary>
    public static string M_Multiplier05x => ResourceManager.GetString("M_Multiplier05x", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на x1.
    /// </summary>
    public static string M_Multiplier1x => ResourceManager.GetString("M_Multiplier1x", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на x2.
    /// </summary>
    public static string M_Multiplier2x => ResourceManager.GetString("M_Multiplier2x", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на x5.
    /// </summary>
    public static string M_Multiplier5x => ResourceManager.GetString("M_Multiplier5x", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Нет результатов.
    /// </summary>
    public static string M_NoResults => ResourceManager.GetString("M_NoResults", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Операции.
    /// </summary>
    public static string M_Operating => ResourceManager.GetString("M_Operating", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Версия печатной платы.
    /// </summary>
    public static string M_PCBVersion => ResourceManager.GetString("M_PCBVersion", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Подготовка к измерению....
    /// </summary>
    public static string M_PreparingMeasure => ResourceManager.GetString("M_PreparingMeasure", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Пульсирующее напряжение постоянного тока, полярность -.
    /// </summary>
    public static string M_PULSEDCMINUS => ResourceManager.GetString("M_PULSEDCMINUS", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Пульсирующее напряжение постоянного тока, полярность +.
    /// </summary>
    public static string M_PULSEDCPLUS => ResourceManager.GetString("M_PULSEDCPLUS", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Импульсное напряжение, 0° - 180° полярность -.
    /// </summary>
    public static string M_PULSEMINUS => ResourceManager.GetString("M_PULSEMINUS", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Импульсное напряжение, 0° - 180° полярность +.
    /// </summary>
    public static string M_PULSEPLUS => ResourceManager.GetString("M_PULSEPLUS", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Синусоидальное напряжение полярность -.
    /// </summary>
    public static string M_SINMINUS => ResourceManager.GetString("M_SINMINUS", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Синусоидальное напряжение полярность +.
    /// </summary>
    public static string M_SINPLUS => ResourceManager.GetString("M_SINPLUS", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Версия прошивки.
    /// </summary>
    public static string M_SoftVersion => ResourceManager.GetString("M_SoftVersion", resourceCulture)!;

    /// <summary>
    ///     Ищет локализованную строку, похожую на Проверка настроек устройства.
    /// </summary>
    public static string M_TestingDeviceControllerSettings =>
        ResourceManager.GetString("M_TestingDeviceControllerSettings", resourceCulture)!;

    #endregion
}
