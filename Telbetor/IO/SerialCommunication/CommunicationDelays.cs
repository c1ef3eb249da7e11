namespace Telbetor.IO.SerialCommunication;

/// <summary>
/// Reprezentuje wartości, którymi można dostosować opóźnienie operacji na porcie szeregowym.
/// </summary>
public struct CommunicationDelays
{
    /// <summary>
    /// Pobiera lub ustawia opóźnienie przed wysłaniem danych na port szeregowy w Milisekundach
    /// </summary>
    public int DelayMsBeforeSerialPortWrite { get; set; }
}
