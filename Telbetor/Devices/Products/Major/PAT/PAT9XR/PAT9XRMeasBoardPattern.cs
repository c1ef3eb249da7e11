using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.MeasBoard;
using Telbetor.Devices.Products.Major.PAT.PAT86;

namespace Telbetor.Devices.Products.Major.PAT.PAT9XR
{
	/// <summary>
	/// Base of the PAT9XR measuring board products: the PAT-86 pattern over the board's
	/// communication (the PAT-86 protocol carried in IBProtocol frames).
	/// </summary>
	public abstract class PAT9XRMeasBoardPattern<TSerialController> :
		PAT86Pattern<TSerialController, PAT9XRMeasBoardSerialPortCommunication<PAT9XRMeasBoardFrameBuilder>, PAT9XRMeasBoardFrameBuilder>
		where TSerialController : PAT9XRMeasBoardPatternSerialController, new()
	{
	}
}
