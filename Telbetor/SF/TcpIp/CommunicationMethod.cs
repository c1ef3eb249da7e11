namespace Telbetor.SF.TcpIp;

/// <summary>
/// Callback performing a single communication action.
/// </summary>
public delegate void CommunicationMethod();
