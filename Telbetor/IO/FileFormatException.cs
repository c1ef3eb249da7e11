using System;

namespace Telbetor.IO;

/// <summary>
/// Reprezentuje wyjątek spowodowany próbą ładowania z pliku danych o niewłaściwie sformatowanym tekście.
/// </summary>
[Serializable]
public class FileFormatException : Exception
{
    /// <summary>
    /// Inicjalizuje nową instancję
    /// </summary>
    /// <param name="lineNumber">Numer linii</param>
    public FileFormatException(ulong lineNumber) : base($"{Properties.Resources.E_FileInvalidFormatAtLine}{lineNumber.ToString(System.Globalization.CultureInfo.CurrentCulture)}")
    {
    }

    /// <summary>
    /// Inicjalizuje nową instancję
    /// </summary>
    public FileFormatException()
    {
    }

    /// <summary>
    /// Inicjalizuje nową instancję
    /// </summary>
    /// <param name="message">Komunikat opisujący wyjątek</param>
    public FileFormatException(string message) : base(message)
    {
    }

    /// <summary>
    /// Inicjalizuje nową instancję
    /// </summary>
    /// <param name="message">Komunikat opisujący wyjątek</param>
    /// <param name="innerException">Wyjątek, wewnątrz którego wyjątek obecny wystąpił</param>
    public FileFormatException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    /// <summary>
    /// Inicjalizuje nową instancję
    /// </summary>
    /// <param name="info">Obiekt przechowujący serializowane dane obiektu.</param>
    /// <param name="context">Kontekst stanowiący źródło i miejsce docelowe dla danego strumienia.</param>
    protected FileFormatException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
    {
    }
}
