/*
 * Describes a cross device served by a single serial controller type: its name is the class name,
 * port values come from that controller's GetAllPorts, and relay numbers become result ports.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv
{
	using System;
	using System.Collections.ObjectModel;
	using Telbetor.Devices.CrossDevice;
	using Telbetor.Devices.CrossDevice.Containers;

	/// <summary>
	/// Состав кроссплаты Эфа-4-М2-ХХХ (весь кросс АЗиМ-4)
	/// </summary>
	public class Azp4DecadeLvDevice : CrossDevice
	{
		public override String Name
		{
			get
			{
				return nameof(Azp4DecadeLvDevice);
			}
		}

		public override Array PortValuesArray
		{
			get { return Azp4DecadeLvSerialController.GetAllPorts; }
		}

		/// <summary>
		/// Each call builds a new port object for the given relay number.
		/// </summary>
		public override ResultParametersPort ResultPortConverter(int relayNumber)
		{
			return new Azp4DecadeLvResultParametersPort(relayNumber);
		}

		protected override Collection<Type> ProduceControllers()
		{
			return new Collection<Type>
			{
			   typeof(Azp4DecadeLvSerialController),
			};
		}
	}
}
