using System;
using Telbetor.Properties;

namespace Telbetor.IO;

/// <summary>
/// Reprezentuje wyjątek spowodowany próbą dostępu do nieistniejącego urządzenia.
/// </summary>
[Serializable]
public class DeviceDoesNotExistException : Exception
{
    /// <summary>
    /// Inicjalizuje nową instancję.
    /// </summary>
    public DeviceDoesNotExistException() : base(Resources.E_DeviceDoesNotExist)
    {
    }

    /// <summary>
    /// Inicjalizuje nową instancję.
    /// </summary>
    /// <param name="message">Komunikat opisujący wyjątek</param>
    public DeviceDoesNotExistException(string message) : base(message)
    {
    }

    /// <summary>
    /// Inicjalizuje nową instancję.
    /// </summary>
    /// <param name="message">Komunikat opisujący wyjątek</param>
    /// <param name="innerException">Wyjątek, wewnątrz którego wyjątek obecny wystąpił</param>
    public DeviceDoesNotExistException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
