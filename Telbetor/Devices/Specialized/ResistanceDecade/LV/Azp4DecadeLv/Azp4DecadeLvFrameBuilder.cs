namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv
{
	using Telbetor.Devices.CrossDevice;
	using Telbetor.Devices.CrossDevice.Enums;

	/// <summary>
	/// Построения фрейма Эфа-4-М2-ХХХ (АЗП4)
	/// </summary>
	public class Azp4DecadeLvFrameBuilder : CrossFrameBuilder
	{
		/// <summary>
		/// Frames built here are always addressed to the Azp4DecadeLv module.
		/// </summary>
		public override ModulesAdresses ModuleAddress
		{
			get
			{
				return ModulesAdresses.Azp4DecadeLv;
			}
		}
	}
}
