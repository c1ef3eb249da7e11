namespace Telbetor.Hal.SocketSerialPort;

/// <summary>
/// Interface that helps to filter initial devices
/// </summary>
public interface ISocketSerialPortAdapterResolver
{
	string[] GetSocketDevicesNames(LinkType LinkType);
	/// <summary>
	/// An adapter is identified by controller name plus id; DisposeAdapter takes the same pair to
	/// release it.
	/// </summary>
	ISocketSerialPortAdapter GetAdapter(string controllerName, string Id, LinkType LinkType);
	void DisposeAdapter(string controllerName, string id);
	void SetDevicesFilter(string filter);
	void ForceFilterBasedDisconnect();
}
