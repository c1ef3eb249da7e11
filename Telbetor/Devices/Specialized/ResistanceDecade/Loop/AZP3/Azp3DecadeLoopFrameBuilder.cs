/*
 * Builds frames for the AZP3 loop decade, addressed to the Azp3DecadeLoop module.
 */
using Telbetor.Devices.CrossDevice;
using Telbetor.Devices.CrossDevice.Enums;

namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3
{
	public class Azp3DecadeLoopFrameBuilder : CrossFrameBuilder
	{
		public override ModulesAdresses ModuleAddress => ModulesAdresses.Azp3DecadeLoop;

		internal byte[] CreateGetVoltageFrame(byte voltages)
		{
			// Five-byte frame: command 65 at index 1 and the voltages argument at index 2.
			byte[] frame = CreateEmptyFrame(5);
			frame[1] = 65;
			frame[2] = voltages;
			return CreateFinalFrame(frame);
		}
	}
}
