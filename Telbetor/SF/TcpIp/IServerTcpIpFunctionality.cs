namespace Telbetor.SF.TcpIp;

/// <summary>
/// Functionality which server sides TCP/IP should implement for communication.
/// </summary>
public interface IServerTcpIpFunctionality
{
    /// <summary>
    /// Add received data from client device.
    /// </summary>
    /// <param name="json">received data</param>
    public void AddReceived(string json);

    /// <summary>
    /// Get message to send to client device
    /// </summary>
    /// <returns>data to send</returns>
    public string GetSend();
}
