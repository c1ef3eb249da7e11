using System;
using System.Runtime.Serialization;
using Telbetor.Properties;

namespace Telbetor.IO.SerialCommunication;

/// <summary>
/// Reprezentuje wyjątek spowodowany próbą otwarcia portu szeregowego kiedy nie udało się tego zrobić.
/// </summary>
[Serializable]
public class CannotOpenSerialPortException : Exception
{
    /// <summary>
    /// Inicjalizuje nową instancję.
    /// </summary>
    public CannotOpenSerialPortException() : base(Resources.E_CannotOpenSerialPort)
    {
    }

    /// <summary>
    /// Inicjalizuje nową instancję.
    /// </summary>
    /// <param name="message">Komunikat opisujący wyjątek</param>
    public CannotOpenSerialPortException(string message) : base(message)
    {
    }

    /// <summary>
    /// Inicjalizuje nową instancję.
    /// </summary>
    /// <param name="message">Komunikat opisujący wyjątek</param>
    /// <param name="innerException">Wyjątek, wewnątrz którego wyjątek obecny wystąpił</param>
    public CannotOpenSerialPortException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Inicjalizuje nową instancję.
    /// </summary>
    /// <param name="info">Obiekt przechowujący serializowane dane obiektu.</param>
    /// <param name="context">Kontekst stanowiący źródło i miejsce docelowe dla danego strumienia.</param>
    protected CannotOpenSerialPortException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
