using Telbetor.ComponentModel;
using SF = Telbetor.SF;

namespace Telbetor.Devices.Specialized.ResistanceDecade.Power
{
    /// <summary>
    /// Класс - магазин сопротивлений для измерений больших токов.
    /// </summary>
    [ComponentDataStoragePlace( "ResistanceDecade\\Power" )]
    public class PowerResistanceDecade : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IPowerResistanceDecadeFunctionality>, IDeviceTypeIdentification
    {
        /// <summary>
        /// Интерфейсный объект, обеспечивающий работу
        /// </summary>
        public override IPowerResistanceDecadeFunctionality Realizer
        {
            get
            {
                // The "as" cast yields null when the current controller does not implement the
                // power-decade interface.
                return Controller as IPowerResistanceDecadeFunctionality;
            }
        }

        /// <summary>
        /// Имя устройства
        /// </summary>
        public override string Name
        {
            get
            {
                // The name always comes from resources; this device has no constructor that takes
                // a custom name.
                return Properties.Resources.C_PowerResistanceDecade;
            }
        }
        /// <summary>
        /// Идентификация устройства
        /// </summary>
        public DeviceTypes DeviceTypeId() => DeviceTypes.PowerResistanceDecade;
    }
}
