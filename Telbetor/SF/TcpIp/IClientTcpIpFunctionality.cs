namespace Telbetor.SF.TcpIp;

/// <summary>
/// Functionality which client sides TCP/IP should implement for communication.
/// </summary>
public interface IClientTcpIpFunctionality
{
    /// <summary>
    /// Get received data
    /// </summary>
    /// <returns>Received message</returns>
    public string Receive();
    
    /// <summary>
    /// Send data via TCP/IP
    /// </summary>
    /// <param name="json">data to send</param>
    /// <returns>True - data has been send</returns>
    public bool Send(string json);

    /// <summary>
    /// Clear TCP/IP reception buffor
    /// </summary>
    public void ClearRx();
}
