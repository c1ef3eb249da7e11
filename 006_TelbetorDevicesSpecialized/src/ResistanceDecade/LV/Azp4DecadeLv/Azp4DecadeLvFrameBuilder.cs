namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv
{
	using Telbetor.Devices.CrossDevice;
	using Enums = Telbetor.Devices.CrossDevice.Enums;

	/// <summary>
	/// Построения фрейма Эфа-4-М2-ХХХ (АЗП4)
	/// </summary>
	public class Azp4DecadeLvFrameBuilder : CrossFrameBuilder
	{
		/// <summary>
		/// Frames built here are always addressed to the Azp4DecadeLvAdr module.
		/// </summary>
		public override Enums.ModulesAdresses ModuleAddress
		{
			get
			{
				return Enums.ModulesAdresses.Azp4DecadeLvAdr;
			}
		}
	}
}
