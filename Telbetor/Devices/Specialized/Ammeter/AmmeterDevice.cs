/*
 * Ammeter device type: it binds the generic parameterized, controlled device to the
 * IAmmeterFunctionality interface, returns a localized display name and reports
 * DeviceTypes.Ammeter as its type identifier.
 */
namespace Telbetor.Devices.Specialized.Ammeter
{
    #region Using


    using Telbetor.Devices;
    using Telbetor.Devices.Communication;
    using Telbetor.Utilities;
    using Properties;

    #endregion Using

    /// <summary>
    /// Класс, реализующий прибор "Амперметр".
    /// </summary>
    [Telbetor.ComponentModel.ComponentDataStoragePlaceAttribute("Ammeter")]
    public class AmmeterDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IAmmeterFunctionality>, IDeviceTypeIdentification
    {
        #region Properties

        /// <summary>
        /// Контроллер амперметра.
        /// </summary>
        public override IAmmeterFunctionality Realizer
        {
            // The "as" cast yields null instead of throwing when no controller is set or when the
            // controller lacks IAmmeterFunctionality, so callers must check the result for null.
            get { return Controller as IAmmeterFunctionality; }
        }

        /// <summary>
        /// Название прибора
        /// </summary>
        public override string Name
        {
            get { return Resources.C_Ammeter; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Возвращает идентификатор прибора.
        /// </summary>
        /// <returns>Идентификатор прибора.</returns>
        public DeviceTypes DeviceTypeId()
        {
            return DeviceTypes.Ammeter;
        }

        #endregion Methods
    }
}
