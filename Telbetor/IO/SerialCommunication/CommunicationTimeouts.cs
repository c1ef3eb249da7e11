namespace Telbetor.IO.SerialCommunication;

/// <summary>
/// Reprezentuje wartości, którymi dostosować się można czasy operacji portu szeregowego.
/// </summary>
public struct CommunicationTimeouts
{
    /// <summary>
    /// These five values follow the layout of the Win32 COMMTIMEOUTS structure: a read interval
    /// timeout, then a multiplier and a constant for total read time and for total write time.
    /// </summary>
    private uint m_ReadIntervalTimeout;
    private uint m_ReadTotalTimeoutMultiplier;
    /// <summary>
    /// The total read timeout is multiplier × bytes requested + constant in milliseconds; for
    /// example 10 ms × 100 bytes + 500 ms gives 1500 ms.
    /// </summary>
    private uint m_ReadTotalTimeoutConstant;
    private uint m_WriteTotalTimeoutMultiplier;
    private uint m_WriteTotalTimeoutConstant;

    /// <summary>
    /// Pobiera lub ustawia limit czasu między kolejnymi znakami przy pobieraniu danych z portu szeregowego.
    /// </summary>
    public uint ReadIntervalTimeout
    {
        // Getters are readonly so reading a property on a readonly copy of the struct does not
        // create a defensive copy.
        readonly get { return m_ReadIntervalTimeout; }
        set => m_ReadIntervalTimeout = value;
    }

    /// <summary>
    /// Pobiera lub ustawia mnożnik całkowitego limitu czasu pobrania danych z portu szeregowego.
    /// </summary>
    public uint ReadTotalTimeoutMultiplier
    {
        readonly get { return m_ReadTotalTimeoutMultiplier; }
        set => m_ReadTotalTimeoutMultiplier = value;
    }

    /// <summary>
    /// Pobiera lub ustawia stałą całkowitego limitu czasu pobrania danych z portu szeregowego.
    /// </summary>
    public uint ReadTotalTimeoutConstant
    {
        readonly get { return m_ReadTotalTimeoutConstant; }
        set => m_ReadTotalTimeoutConstant = value;
    }

    /// <summary>
    /// Pobiera lub ustawia mnożnik całkowitego limitu czasu zapisu danych do portu szeregowego.
    /// </summary>
    public uint WriteTotalTimeoutMultiplier
    {
        readonly get { return m_WriteTotalTimeoutMultiplier; }
        set => m_WriteTotalTimeoutMultiplier = value;
    }

    /// <summary>
    /// Pobiera lub ustawia stałą całkowitego limitu czasu zapisu danych do portu szeregowego.
    /// </summary>
    public uint WriteTotalTimeoutConstant
    {
        readonly get { return m_WriteTotalTimeoutConstant; }
        set => m_WriteTotalTimeoutConstant = value;
    }
}
