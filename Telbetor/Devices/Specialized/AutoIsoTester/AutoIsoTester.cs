namespace Telbetor.Devices.Specialized.AutoIsoTester
{
    #region Using


    using Telbetor.ComponentModel;
    using Properties;

    #endregion Using

    /// <summary>
    /// Класс реализующий прибор "Автоматический поверочный стенд для проверки и калибровки приборов измерения тока утечки и тестирования УЗО".
    /// </summary>
    [Telbetor.ComponentModel.ComponentDataStoragePlaceAttribute("AutoIsoTester")]
    public class AutoIsoTester : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IAutoIsoTesterFunctionality>, IDeviceTypeIdentification
    {
        #region Properties

        /// <summary>
        /// Контроллер автоматического поверочного стенда для проверки и калибровки приборов измерения тока утечки и тестирования УЗО.
        /// </summary>
        public override IAutoIsoTesterFunctionality Realizer
        {
            // Null when the attached controller does not implement IAutoIsoTesterFunctionality.
            get { return Controller as IAutoIsoTesterFunctionality; }
        }


        /// <summary>
        /// Название прибора
        /// </summary>
        public override string Name
        {
            get { return Resources.C_AutoIsoTester; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Возвращает идентификатор прибора.
        /// </summary>
        /// <returns>Идентификатор прибора.</returns>
        public DeviceTypes DeviceTypeId()
        {
            // This is the type id the rest of the program uses to tell this device apart.
            return DeviceTypes.AutoIsoTester;
        }

        #endregion Methods
    }
}
