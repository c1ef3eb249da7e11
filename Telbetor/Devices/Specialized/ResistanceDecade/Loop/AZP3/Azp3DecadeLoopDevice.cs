/*
 * Describes the AZP3 loop decade as a cross-device. Its ports are the values of the Ports enum, a
 * relay number is turned into an Azp3DecadeLoopResultParametersPort, and
 * Azp3DecadeLoopSerialController is the only controller offered.
 */
using System;
using System.Collections.ObjectModel;
using Telbetor.Devices.CrossDevice;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.Devices.CrossDevice.Interfaces;
using Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3.Enums;

namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3
{
	public class Azp3DecadeLoopDevice : Telbetor.Devices.CrossDevice.CrossDevice
	{
		public override string Name => "Azp3DecadeHvDevice";

		public override Array PortValuesArray => Enum.GetValues(typeof(Ports));

		public override ResultParametersPort ResultPortConverter(int relayNumber)
		{
			return new Azp3DecadeLoopResultParametersPort(relayNumber);
		}

		protected override Collection<Type> ProduceControllers()
		{
			return new Collection<Type>
			{
				typeof(Azp3DecadeLoopSerialController)
			};
		}
	}
}
