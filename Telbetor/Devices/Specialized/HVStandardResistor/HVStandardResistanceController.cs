/*
 * Models a high-voltage standard resistor as a device that passes its work to whatever controller
 * is attached. The base class keeps a display name, either passed in or taken from a resource
 * string, and returns it through Name. It exposes the controller as the resistance functionality
 * and forwards uncertainty queries to it. Each numbered subclass only supplies a different
 * resource name to the base constructor and its own storage place attribute, so every resistor
 * model can be stored and selected as a separate component.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.HVStandardResistor
{
    /// <summary>
    /// Each subclass below has its own storage place value, distinct from this one, so the models
    /// are kept apart from the parameterless base form.
    /// </summary>
    [ComponentDataStoragePlace("HVStandardResistor")]
    public class HVStandardResistor : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings,
        IHVStandardResistanceFunctionality>,
        IDeviceTypeIdentification
    {
        /// <summary>
        /// The empty initial value never survives construction, because both constructors overwrite
        /// it.
        /// </summary>
        private string _deviceName = string.Empty;

        /// <summary>
        /// The subclasses use this constructor to fix their model name. A null argument is stored
        /// unchanged and later returned by Name.
        /// </summary>
        public HVStandardResistor(string deviceName)
        {
            _deviceName = deviceName;
        }

        /// <summary>
        /// With no argument the device takes one particular model's resource name, the same kind of
        /// string the subclasses pass in.
        /// </summary>
        public HVStandardResistor()
        {
            _deviceName = Resources.CID_HVSR_1_40T_StandardResistanceController;
        }

        /// <summary>
        /// The 'as' cast gives null, not an exception, when the attached controller does not
        /// implement the resistance functionality. Callers of Realizer must therefore be ready for
        /// null.
        /// </summary>
        public override IHVStandardResistanceFunctionality Realizer => Controller as IHVStandardResistanceFunctionality;

        public override string Name => _deviceName;

        /// <summary>
        /// Callers can classify the device without type checks. Every subclass inherits this same
        /// standard-resistor identifier.
        /// </summary>
        public DeviceTypes DeviceTypeId()
        {
            return DeviceTypes.StandardResistor;
        }

        /// <summary>
        /// Hands the query straight to the attached controller through IUncertaintyOfMeasurement.
        /// The controller has to implement that interface: if it does not, the cast yields null and
        /// the call throws NullReferenceException.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            return (Controller as IUncertaintyOfMeasurement).Uncertainty(measurmentValue, measurementFunction);
        }
    }

    // This subclass and the ones after it follow one pattern. They differ only in the storage
    // place and in the resource string that becomes Name.
    [ComponentDataStoragePlace("HVStandardResistorEighth")]
#pragma warning disable CA1708 // Идентификаторы должны иметь корректный регистр
    public class HVStandardResistorEighth : HVStandardResistor
#pragma warning restore CA1708 // Идентификаторы должны иметь корректный регистр
    {
        public HVStandardResistorEighth() : base(Resources.CID_HVSR_1_2M_StandardResistanceController)
        {
        }
    }

    [ComponentDataStoragePlace("HVStandardResistorFifth")]
#pragma warning disable CA1708 // Идентификаторы должны иметь корректный регистр
    public class HVStandardResistorFifth : HVStandardResistor
#pragma warning restore CA1708 // Идентификаторы должны иметь корректный регистр
    {
        public HVStandardResistorFifth() : base(Resources.CID_HVSR_8_20_500G_StandardResistanceController)
        {
        }
    }

    [ComponentDataStoragePlace("HVStandardResistorFourth")]
#pragma warning disable CA1708 // Идентификаторы должны иметь корректный регистр
    public class HVStandardResistorFourth : HVStandardResistor
#pragma warning restore CA1708 // Идентификаторы должны иметь корректный регистр
    {
        public HVStandardResistorFourth() : base(Resources.CID_HVSR_1_5T_StandardResistanceController)
        {
        }
    }

    [ComponentDataStoragePlace("HVStandardResistorNinth")]
#pragma warning disable CA1708 // Идентификаторы должны иметь корректный регистр
    public class HVStandardResistorNinth : HVStandardResistor
#pragma warning restore CA1708 // Идентификаторы должны иметь корректный регистр
    {
        public HVStandardResistorNinth() : base(Resources.CID_HVSR_1_1M_StandardResistanceController)
        {
        }
    }

    [ComponentDataStoragePlace("HVStandardResistorSecond")]
#pragma warning disable CA1708 // Идентификаторы должны иметь корректный регистр
    public class HVStandardResistorSecond : HVStandardResistor
#pragma warning restore CA1708 // Идентификаторы должны иметь корректный регистр
    {
        public HVStandardResistorSecond() : base(Resources.CID_HVSR_1_36T_StandardResistanceController)
        {
        }
    }

    [ComponentDataStoragePlace("HVStandardResistorSeventh")]
#pragma warning disable CA1708 // Идентификаторы должны иметь корректный регистр
    public class HVStandardResistorSeventh : HVStandardResistor
#pragma warning restore CA1708 // Идентификаторы должны иметь корректный регистр
    {
        public HVStandardResistorSeventh() : base(Resources.CID_HVSR_1_3_3M_StandardResistanceController)
        {
        }
    }

    [ComponentDataStoragePlace("HVStandardResistorSixth")]
#pragma warning disable CA1708 // Идентификаторы должны иметь корректный регистр
    public class HVStandardResistorSixth : HVStandardResistor
#pragma warning restore CA1708 // Идентификаторы должны иметь корректный регистр
    {
        public HVStandardResistorSixth() : base(Resources.CID_HVSR_1_9M_StandardResistanceController)
        {
        }
    }

    [ComponentDataStoragePlace("HVStandardResistorTenth")]
#pragma warning disable CA1708 // Идентификаторы должны иметь корректный регистр
    public class HVStandardResistorTenth : HVStandardResistor
#pragma warning restore CA1708 // Идентификаторы должны иметь корректный регистр
    {
        public HVStandardResistorTenth() : base(Resources.CID_TPPDKW088StandardResistanceController)
        {
        }
    }

    [ComponentDataStoragePlace("HVStandardResistorThird")]
#pragma warning disable CA1708 // Идентификаторы должны иметь корректный регистр
    public class HVStandardResistorThird : HVStandardResistor
#pragma warning restore CA1708 // Идентификаторы должны иметь корректный регистр
    {
        public HVStandardResistorThird() : base(Resources.CID_HVSR_1_9T_StandardResistanceController)
        {
        }
    }
}
