/*
 * Represents a loop resistance decade whose work is done by its controller. Realizer exposes the
 * controller as ILoopResistanceDecadeFunctionality, Uncertainty forwards to it, and DeviceTypeId
 * fixes the type as LoopResistanceDecade.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop
{
	[ComponentDataStoragePlace("ResistanceDecade\\LoopDecade")]
	public class LoopResistanceDecade : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, ILoopResistanceDecadeFunctionality>, IDeviceTypeIdentification, IUncertaintyOfMeasurement
	{
		public override ILoopResistanceDecadeFunctionality Realizer => base.Controller as ILoopResistanceDecadeFunctionality;

		public override string Name => Resources.C_LoopResistanceDecade;

		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			// If the controller doesn't implement IUncertaintyOfMeasurement, the as-cast gives
			// null and the call throws NullReferenceException.
			return (base.Controller as IUncertaintyOfMeasurement).Uncertainty(measurmentValue, measurementFunction);
		}

		public DeviceTypes DeviceTypeId()
		{
			return DeviceTypes.LoopResistanceDecade;
		}
	}
}
