using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard;

/// <summary>
/// Контролер формування та розшифровування кадрів пакетів для керуючої плати EVSE100
/// </summary>
public class EVSE100CrossControlBoardFrameBuilder : ElvaLixFrameBuilder
{
	#region Override  //--------------------------------------------------------

	/// <summary>
	/// Адреса нашого пристрою у протоколі IB
	/// </summary>
	protected override byte IBProtocolNodeOwnAddress => 0x01;

	/// <summary>
	/// Адреса одержувача у IB протоколі.
	/// </summary>
	protected override byte IBProtocolReceiverAddress => 0x03;

	#endregion  //============================================================

	/// <summary>Цей конструктор встановлює значення полів кадру IB за замовчуванням</summary>
	public EVSE100CrossControlBoardFrameBuilder() : base() { }

}
