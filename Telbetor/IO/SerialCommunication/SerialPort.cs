using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Google.Protobuf;
using Telbetor.Hal;
using Telbetor.Hal.GrpcSerialPort;
using Telbetor.Hal.MultiPlatform;
using Collection = System.Collections.ObjectModel.Collection<byte>;


namespace Telbetor.IO.SerialCommunication;

/// <summary>
/// Represents a serial port.
/// </summary>
public sealed class SerialPort : IDisposable
{
    #region Events

    /// <summary>
    /// Occurs when data has been received on the serial port.
    /// </summary>
    public event SerialDataReceivedEventHandler DataReceived
    {
        // Handlers attach to the current HAL and are kept here too, so that ReloadRemoteAddress
        // can attach them to the HAL it rebuilds.
        add { _dataReceived += value; _serialPortHal.DataReceived += value; }
        remove { _dataReceived -= value; _serialPortHal.DataReceived -= value; }
    }

    private SerialDataReceivedEventHandler _dataReceived;

    #endregion

    #region Private data member

    private ISerialPortHal _serialPortHal;

    private readonly int _inputBufferSize;

    private readonly int _outputBufferSize;

    #endregion
    #region Public constructor

    /// <summary>
    /// Inicjalizuje nową instancję SerialPort
    /// </summary>
    /// <param name="inputBufferSize">
    /// Rozmiar buforu wejściowego portu komunikacyjnego
    /// </param>
    /// <param name="outputBufferSize">
    /// Rozmiar buforu wyjściowego portu komunikacyjnego
    /// </param>
    public SerialPort(int inputBufferSize = 4096, int outputBufferSize = 4096)
    {
        _inputBufferSize = inputBufferSize;
        _outputBufferSize = outputBufferSize;

        // The HAL must exist before any property is touched, because every property forwards to
        // it.
        Create();
    }

    /// <summary>
    /// Chooses the remote gRPC or the local backend from the static IsRemote flag at the moment of
    /// the call.
    /// </summary>
    private void Create()
    {
        if (SerialPortHelpers.IsRemote)
        {
            _serialPortHal = new GrpcSerialPortHal(_inputBufferSize, _outputBufferSize);
        }
        else
        {
            _serialPortHal = new SerialPortHal(_inputBufferSize, _outputBufferSize);
        }
    }

    #endregion
    #region Public destructor

    /// <inheritdoc cref="IDisposable.Dispose()"/>
    ~SerialPort()
    {
        // The finalizer calls the public Dispose, which also suppresses further finalization.
        Dispose();
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Nazwa portu
    /// </summary>
    public string PortName { get => _serialPortHal.PortName;
        set => _serialPortHal.PortName = value; }

    public int BytesWritten => _serialPortHal.BytesWritten;

    /// <summary>
    /// Informacja o liczbie bajtów odczytanych z portu szeregowego
    /// </summary>
    public int BytesRead => _serialPortHal.BytesRead;

    /// <summary>
    /// Informacja o statusie portu szeregowego (otwarty/zamknięty)
    /// </summary>
    public bool IsOpen => _serialPortHal.IsOpen;

    /// <summary>
    /// Informacja o liczbie bajtów do odczytania z portu szeregowego
    /// </summary>
    public int BytesToRead => _serialPortHal.BytesToRead;

    /// <summary>
    /// Reprezentacja bufora wejściowego portu szeregowego w postaci kolekcji bajtów
    /// </summary>
    public Collection InputBufferBytes => _serialPortHal.InputBufferBytes;

    /// <summary>
    /// Informacja o ustawionych parametrach czasowych (timeout) portu szeregowego
    /// </summary>
    public CommunicationTimeouts Timeouts => _serialPortHal.Timeouts;

    /// <summary>
    /// Informacja o ustawionych parametrach opóźnień portu szeregowego
    /// </summary>
    public CommunicationDelays Delays { get; private set; }

    public LinkType LinkType { get => _serialPortHal.LinkType;
        set => _serialPortHal.LinkType = value; }

    public void ReloadRemoteAddress()
    {
        // The backend is rebuilt only when IsRemote no longer matches its type. The rebuilt HAL
        // takes over the port name, settings and event subscribers, and the old one is disposed.
        if (SerialPortHelpers.IsRemote != (_serialPortHal is GrpcSerialPortHal))
        {
            var oldHal = _serialPortHal;
            Create();
            _serialPortHal.PortName = oldHal.PortName;
            _serialPortHal.DeviceControlBlock = oldHal.DeviceControlBlock;
            _serialPortHal.Timeouts = oldHal.Timeouts;
            _serialPortHal.LinkType = oldHal.LinkType;
            _serialPortHal.DataReceived += _dataReceived;
            oldHal.Dispose(true);
        }
        _serialPortHal.ReloadRemoteAddress();
    }

    #endregion

    #region Busy port operations

    /// <summary>
    /// Zwraca nazwę portu podłączonego do danego urządzenia ze statycznej listy portów zajętych lub pusty ciąg jeżeli port nie został podłączony
    /// </summary>
    /// <param name="deviceName">
    /// Nazwa szukanego urządzenia
    /// </param>
    /// <returns>
    /// Nazwa portu szukanego urządzenia podłączonego do portu szeregowego w systemie lub pusty ciąg jeżeli się nie znaleziono
    /// </returns>
    public string GetBusyPortsName(string deviceName)
    {
        // An unknown device and a null stored port both return an empty string, so callers never
        // get null.
        return SerialPortHelpers.BusyPortsNames.TryGetValue(deviceName, out string portName) ? portName ?? string.Empty : string.Empty;
    }

    /// <summary>
    /// Zwraca kolekcję portów używanych przez dane urządzenie
    /// </summary>
    /// <returns>
    /// Kolekcja <see cref="IEnumerable{T}"/> zawierająca nazwy portów używanych przez urządzenie
    /// </returns>
    public IEnumerable<string> GetBusyPortsNames()
    {
        return SerialPortHelpers.BusyPortsNames.Values;
    }

    public void ClearBusyPortNames()
    {
        SerialPortHelpers.BusyPortsNames.Clear();
    }

    /// <summary>
    /// Dodanie nowej pary urządzenie - port do listy portów zajętych przez LMU
    /// </summary>
    /// <param name="deviceName">
    /// Nazwa urządzenia
    /// </param>
    /// <param name="portName">
    /// Nazwa portu
    /// </param>
    /// <param name="testResult">
    /// Wynik testu połączenia dla podanego urządzenia i portu
    /// </param>
    public void SetBusyPortName(string deviceName, string portName, bool testResult)
    {
        if (string.IsNullOrEmpty(deviceName) || string.IsNullOrEmpty(portName))
        {
            return;
        }

        // Only a successful connection test records the pair. A failed test leaves the map
        // unchanged.
        if (testResult)
        {
            // Removes the device's previous pairing first, whether it was stored as key or value,
            // so each device maps to at most one port.
            var oldKvp = SerialPortHelpers.BusyPortsNames.FirstOrDefault(x => x.Key == deviceName || x.Value == deviceName);
            if (oldKvp.Key != null)
            {
                ((ICollection<KeyValuePair<string, string>>)SerialPortHelpers.BusyPortsNames).Remove(oldKvp);
            }
            SerialPortHelpers.BusyPortsNames[deviceName] = portName;
        }
    }

    #endregion

    #region Interogate rzs232 working parameters

    public DeviceControlBlock DeviceControlBlock => _serialPortHal.DeviceControlBlock;

    public void SetDeviceControlBlock(DeviceControlBlock deviceControlBlock)
    {
        _serialPortHal.DeviceControlBlock = deviceControlBlock;
    }

    public void SetTimeouts(CommunicationTimeouts timeouts, CommunicationDelays delays)
    {
        // Delays is kept on this wrapper, not in the HAL. It must be set before Write, because
        // DelayBeforeSerialPortWrite reads it.
        Delays = delays;
        _serialPortHal.Timeouts = timeouts;
    }

    public byte[] GetInputBuffer()
    {
        return _serialPortHal.GetInputBuffer();
    }

    public void SetOutputBuffer(byte[] outputBuffer)
    {
        _serialPortHal.SetOutputBuffer(outputBuffer);
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Otwarcie portu szeregowego
    /// </summary>
    /// <returns>
    /// Informacja zwrotna o powodzeniu operacji (<em>true</em>) lub jej niepowodzeniu (<em>false</em>)
    /// </returns>
    public bool Open()
    {
        // Opening resets both counters, so the error percentage covers only the current session.
        CommunicationAttemptsCounter = 0;
        CommunicationAttemptsErrorCounter = 0;
        return _serialPortHal.Open();
    }

    /// <summary>
    /// Odczyt właściwości portu szeregowego
    /// </summary>
    /// <returns>
    /// Informacja zwrotna o powodzeniu operacji (<em>true</em>) lub jej niepowodzeniu (<em>false</em>)
    /// </returns>
    public bool ImportPortProperties()
    {
        return CheckOpen().ImportPortProperties();
    }

    /// <summary>
    /// Ustawienie właściwości portu szeregowego
    /// </summary>
    /// <returns>
    /// Informacja zwrotna o powodzeniu operacji (<em>true</em>) lub jej niepowodzeniu (<em>false</em>)
    /// </returns>
    public bool SetPortProperties()
    {
        return CheckOpen().SetPortProperties();
    }

    /// <summary>
    /// Opróżnienie kolejki w porcie szeregowym
    /// </summary>
    /// <param name="clearTX">
    ///     Wartość logiczna oznaczająca czy należy wyczyścić kolejkę nadawania.
    /// </param>
    /// <param name="clearRX">
    ///     Wartość logiczna oznaczająca czy należy wyczyścić kolejkę odbioru.
    /// </param>
    /// <param name="abortTX">
    ///     Wartość logiczna oznaczająca czy należy wycofnać wszystkie oczekujące operacje nadawania przy pomijaniu zawartości buforów.
    /// </param>
    /// <param name="abortRX">
    ///     Wartość logiczna oznaczająca czy należy wycofnać wszystkie oczekujące operacje odbioru przy pomijaniu zawartości buforów.
    /// </param>
    /// <returns>
    /// Informacja zwrotna o powodzeniu operacji (<em>true</em>) lub jej niepowodzeniu (<em>false</em>)
    /// </returns>
    public bool Purge(bool clearTX, bool clearRX, bool abortTX, bool abortRX)
    {
        return CheckOpen().Purge(clearTX, clearRX, abortTX, abortRX);
    }

    /// <summary>
    /// Opróżnienie i przerwanie obu kolejek portu szeregowego
    /// </summary>
    public bool Purge()
    {
        return Purge(true, true, true, true);
    }

    /// <summary>
    /// Flush queue in serial port
    /// </summary>
    /// <returns>
    /// Informacja zwrotna o powodzeniu operacji (<em>true</em>) lub jej niepowodzeniu (<em>false</em>)
    /// </returns>
    public bool Flush()
    {
        return CheckOpen().Flush();
    }

    /// <summary>
    /// Returns the HAL only when the port is open. Otherwise it throws PortClosedException rather
    /// than returning false.
    /// </summary>
    private ISerialPortHal CheckOpen()
    {
        if (!IsOpen)
        {
            throw new PortClosedException(Properties.Resources.E_PortClosed);
        }
        return _serialPortHal;
    }

    /// <summary>
    /// Wykonanie odczytu linii bufora wejściowego portu szeregowego ograniczonego wybraną sekwencją znaków
    /// </summary>
    /// <param name="predicate">
    ///     Predykat porównujący bufor wejściowy z szukaną sekwencją
    /// </param>
    /// <param name="inputBufferStartIndex">
    ///     Obiekt <see cref="System.Int32"/> zawierający pozycję początkową w buforze wejściowym od której algorytm wyszukuje szukany ciąg
    /// </param>
    /// <returns>
    /// Informacja zwrotna o powodzeniu operacji (<em>true</em>) lub jej niepowodzeniu (<em>false</em>) lub przerwaniu(<em>CancelEvent</em>)
    /// </returns>
    public bool ReadTo(Func<byte[], bool> predicate, int inputBufferStartIndex = 0)
    {
        try
        {
            return _serialPortHal.ReadTo(predicate, inputBufferStartIndex);
        }
        finally
        {
            // Restarting in finally, even when the read throws, means the write delay is measured
            // from the end of the latest read.
            _WriteStopWatch.Restart();
        }
    }

    /// <summary>
    /// Wykonanie odczytu linii bufora wejściowego portu szeregowego
    /// </summary>
    /// <param name="value">
    /// Obiekt <see cref="System.String"/> zawierający sekwencję znaków do odnalezienia w buforze wejściowym
    /// </param>
    /// <returns>
    /// Informacja zwrotna o powodzeniu operacji (<em>true</em>) lub jej niepowodzeniu (<em>false</em>)
    /// </returns>
    public bool ReadTo(string value, int lines, int inputBufferStartIndex = 0)
    {
        try
        {
            return _serialPortHal.ReadTo(value, lines, inputBufferStartIndex);
        }
        finally
        {
            _WriteStopWatch.Restart();
        }
    }

    /// <summary>
    /// Wykonanie odczytu określonej liczby bajtów z bufora wejściowego portu szeregowego
    /// </summary>
    /// <param name="numberOfBytesToRead">
    /// Obiekt <see cref="System.Int32"/> zawierający liczbę bajtów do odczytu
    /// </param>
    /// <param name="inputBufferStartIndex">
    /// Obiekt <see cref="System.Int32"/> zawierający pozycję początkową w buforze wejściowym od której algorytm wyszukuje znaki
    /// </param>
    /// <returns>
    /// Informacja zwrotna o powodzeniu operacji (<em>true</em>) lub jej niepowodzeniu (<em>false</em>)
    /// </returns>
    public bool Read(int numberOfBytesToRead, int inputBufferStartIndex = 0)
    {
        try
        {
            return _serialPortHal.Read(numberOfBytesToRead, inputBufferStartIndex);
        }
        finally
        {
            _WriteStopWatch.Restart();
        }
    }

    /// <summary>
    /// Wykonanie zapisu określonej liczby bajtów z bufora wyjściowego do portu szeregowego
    /// </summary>
    /// <param name="numberOfBytesToWrite">
    /// Obiekt <see cref="System.Int32"/> zawierający liczbę bajtów do zapisu w porcie szeregowym
    /// </param>
    /// <returns>
    /// Informacja zwrotna o powodzeniu operacji (<em>true</em>) lub jej niepowodzeniu (<em>false</em>)
    /// </returns>
    public bool Write(int numberOfBytesToWrite)
    {
        // Order matters: wait out the gap after the last read, then flush and discard both queues
        // so stale bytes don't mix into the reply, then write.
        DelayBeforeSerialPortWrite();
        Flush();
        // Throws PortClosedException if the port is closed, so Write never reaches the HAL in that
        // case.
        Purge(true, true, true, true);
        return _serialPortHal.Write(numberOfBytesToWrite);
    }

    private void DelayBeforeSerialPortWrite()
    {
        while (true)
        {
            // Re-checked after each sleep because Sleep can wake early. For example, a 50 ms delay
            // with 20 ms elapsed sleeps 30 ms.
            var left = Delays.DelayMsBeforeSerialPortWrite - _WriteStopWatch.ElapsedMilliseconds;
            if (left <= 0)
            {
                break;
            }
            Thread.Sleep((int)left);
        }
    }

    /// <summary>
    /// Zamknięcie portu szeregowego
    /// </summary>
    /// <returns>
    /// Informacja zwrotna o powodzeniu operacji (<em>true</em>) lub jej niepowodzeniu (<em>false</em>)
    /// </returns>
    public bool Close()
    {
        return _serialPortHal.Close();
    }

    /// <summary>
    /// Restartuje komunikację z portem
    /// </summary>
    /// <exception cref="Telbetor.IO.SerialCommunication.InvalidPortSettingsException">Nie udało się ustawić połączenia w procesie restartu.</exception>
    public void RestartPort()
    {
        try
        {
            Close();
        }
        catch (PortClosedException)
        { }

        // A short pause between close and reopen.
        Thread.Sleep(100);

        if (!Open()) throw new InvalidPortSettingsException();
            
        // Reapplies the settings the HAL currently reports, then purges leftover data before
        // committing them with SetPortProperties.
        SetDeviceControlBlock(DeviceControlBlock);
        SetTimeouts(Timeouts, Delays);
        Purge(true, true, true, true);
        if (!SetPortProperties()) throw new InvalidPortSettingsException();
    }

    #endregion

    #region Do odczytu

    public uint CommunicationAttemptsCounter { get; private set; } = 0;

    public uint CommunicationAttemptsErrorCounter { get; private set; } = 0;

    public double GetCommunicationErrorPrecent
    {
        get
        {
            // With zero attempts this is 0/0 = NaN, which is reported as 0. For example, 3 errors
            // in 12 attempts gives 25.
            var result = (CommunicationAttemptsErrorCounter / (double)CommunicationAttemptsCounter) * 100;

            return !double.IsNaN(result) ? result : 0.0;
        }
    }

    public void AddCommunicationAttemptsCounter()
    {
        CommunicationAttemptsCounter++;
    }

    public void AddCommunicationAttemptsErrorCounter()
    {
        // An error also counts as an attempt, so callers record a failure with this call alone and
        // the percentage stays at or below 100.
        CommunicationAttemptsCounter++;
        CommunicationAttemptsErrorCounter++;
    }

    #endregion

    #region Implementation of IDisposable

    /// <summary>
    /// Zapewnia wywołanie funkcji Dispose(bool disposing) podczas zamykania zasobów nieuwalnianych.
    /// Metoda finalizująca jest połączona z metodą Dispose.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Uwalnia zasoby nieuwalniane używane przez ten obiekt.
    /// </summary>
    /// <param name="disposing">
    ///     Obiekt <see cref="System.Boolean"/>.
    /// </param>
    public void Dispose(bool disposing)
    {
        // Goes straight to the HAL with no guard, so every call, including the finalizer's,
        // reaches the HAL again.
        _serialPortHal.Dispose(disposing);
    }

    #endregion

    private Stopwatch _WriteStopWatch = Stopwatch.StartNew();
}
