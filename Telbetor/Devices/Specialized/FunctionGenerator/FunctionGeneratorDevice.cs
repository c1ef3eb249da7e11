/*
 * Function generator device that stores its data under "FunctionGenerator", reports its device
 * type and passes both functionality and uncertainty requests to the attached controller.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.FunctionGenerator
{
    /// <summary>
    /// Генератор функций
    /// </summary>
    [ComponentDataStoragePlace("FunctionGenerator")]
    public class FunctionGeneratorDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IFunctionGeneratorFunctionality>, IDeviceTypeIdentification, IUncertaintyOfMeasurement
    {
        /// <summary>
        /// This is null when the controller does not implement IFunctionGeneratorFunctionality.
        /// </summary>
        public override IFunctionGeneratorFunctionality Realizer => Controller as IFunctionGeneratorFunctionality;

        public override string Name => Resources.C_FunctionGenerator;

        public DeviceTypes DeviceTypeId()
        {
            return DeviceTypes.FunctionGenerator;
        }

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // The controller must implement IUncertaintyOfMeasurement; otherwise the as cast
            // yields null and this call throws NullReferenceException.
            return (Controller as IUncertaintyOfMeasurement).Uncertainty(measurmentValue, measurementFunction);
        }
    }
}
