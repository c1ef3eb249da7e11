/*
 * Represents a resistance decade device whose behaviour lives in the attached controller. Realizer
 * and Uncertainty both cast Controller to the interface they need and forward to it. The device
 * itself holds only a display name, taken from resources or from the constructor, and a fixed type
 * id. The second subclass has its own storage place and name field, so two decades can exist side
 * by side under different names.
 */
using Telbetor.ComponentModel;
using SF = Telbetor.SF;

namespace Telbetor.Devices.Specialized.ResistanceDecade.LV
{
    /// <summary>
    /// Класс - магазин сопротивлений для 3-х/4-хпроводных схем подключения амперметров
    /// </summary>
    [ComponentDataStoragePlace( "ResistanceDecade\\LV" )]
    public class LVResistanceDecade : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, ILVResistanceDecadeFunctionality>, IDeviceTypeIdentification
    {
        private string _deviceName;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public LVResistanceDecade()
            : base()
        {
            // The default name comes from resources; the other constructor takes the name from the
            // caller instead.
            _deviceName = Properties.Resources.C_LVResistanceDecade;
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="name">Имя устройства</param>
        public LVResistanceDecade(string name)
            : base()
        {
            _deviceName = name;
        }

        /// <summary>
        /// Параметризированный контроллер
        /// </summary>
        public override ILVResistanceDecadeFunctionality Realizer
        {
            get
            {
                // The as-cast yields null when the attached controller does not implement this
                // interface, so callers get null rather than an exception.
                return Controller as ILVResistanceDecadeFunctionality;
            }
        }

        /// <summary>
        /// Имя устройства
        /// </summary>
        public override string Name
        {
            get
            {
                return _deviceName;
            }
        }

        /// <summary>
        /// Идентификация устройства
        /// </summary>
        public DeviceTypes DeviceTypeId() => DeviceTypes.LVResistanceDecade;

        /// <summary>
        /// Forwards to the controller, which must implement IUncertaintyOfMeasurement; otherwise
        /// the as-cast yields null and the call throws NullReferenceException.
        /// </summary>
        public Devices.Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Measurments.Enums.MeasurementFunction measurementFunction)
        {
            return (Controller as Devices.IUncertaintyOfMeasurement).Uncertainty( measurmentValue, measurementFunction );
        }
    }

    /// <summary>
    /// Класс - второй магазин сопротивлений для 3-х/4-хпроводных схем подключения амперметров
    /// </summary>
    [ComponentDataStoragePlace( "ResistanceDecade\\LVSecond" )]
    public class LVResistanceDecadeSecond : LVResistanceDecade
    {
        private string m_DeviceName;

        /// <summary>
        /// The parameterless base constructor fills the base name field from resources, but this
        /// class's Name override ignores that field and returns m_DeviceName.
        /// </summary>
        public LVResistanceDecadeSecond(string name) :
            base()
        {
            m_DeviceName = name;
        }

        public override string Name
        {
            get
            {
                return m_DeviceName;
            }
        }
    }
}
