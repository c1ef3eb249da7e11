/*
 * Turns incoming event containers into requests to a LoRa device and keeps the replies in a
 * dictionary of measurement containers, keyed by device identifier. SetEvent picks the first
 * request key it recognises in the event and checks that the transmitter and receiver identifiers
 * it needs are present. It then hands a handler to one of the ExecuteCommunicationAttempts
 * overloads, which runs the handler and repeats it once if it throws. Many handlers send one
 * request through the device's serial controller, reset every stored container to placeholder
 * values, and then write name, readings, RSSI and SNR for each non-null device in the reply,
 * reading the reply's parallel arrays at the same position. Pairing, unpairing, connecting and
 * disconnecting act only on the reply entry that matches the receiver and has its result flag set.
 * Callers read the outcome through GetMeasurmentsDictionary, which returns the same dictionary
 * that the handlers keep changing.
 */
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Major.Others.IRM1.LoRa;

/// <summary>
/// Представляет конвертер событий в команды для устройства IRM1 LoRa.
/// </summary>
public class IRM1LoRaSmsConverter : IRadioDeviceMeasurementsContainers, IMeterEvent
{
    /// <summary>
    /// The device whose Realizer serves as the serial controller for every request; it is set once
    /// in the constructor.
    /// </summary>
    private readonly IRM1LoRa _device;
    /// <summary>
    /// Number of normal passes each retry loop makes; with 1, a handler that returns false is not
    /// called again, and only an exception triggers a repeat.
    /// </summary>
    private const int CommunicationAttempts = 1;
    /// <summary>
    /// Number of exceptions a retry loop absorbs before rethrowing; with 1, a handler that throws
    /// is called a second time, and a second exception propagates to the caller of SetEvent.
    /// </summary>
    private const int ExceptionCounter      = 1;
    /// <summary>
    /// Shared state of all handlers, keyed by identifiers the device reports (transmitter names,
    /// serial numbers) or by the transmitter and receiver identifiers taken from the event.
    /// Handlers add entries, and only unpairing removes one; a reset keeps the keys and replaces
    /// the values.
    /// </summary>
    private Dictionary<string, MeasurementsContainer> _measurementsContainerDictionary = new Dictionary<string, MeasurementsContainer>();
    /// <summary>
    /// Only the first character, a space, is used; it joins and splits the space-separated lists
    /// kept under PairedDevices and ClientDeviceID.
    /// </summary>
    private static readonly char[] _separator = [' '];

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="IRM1LoRaSmsConverter"/>.
    /// </summary>
    /// <param name="device">Устройство IRM1 LoRa.</param>
    public IRM1LoRaSmsConverter(IRM1LoRa device)
    {
        _device = device;
    }

    /// <summary>
    /// This is read on every use, so each request goes to whatever Realizer the device holds at
    /// that moment.
    /// </summary>
    private IRM1LoRaSerialController SerialController => _device.Realizer;

    /// <summary>
    /// Получает словарь контейнеров измерений.
    /// </summary>
    /// <returns>Словарь контейнеров измерений.</returns>
    public Dictionary<string, MeasurementsContainer> GetMeasurmentsDictionary()
    {
        // Returns the field itself, so callers see every later change the handlers make and can
        // also change the stored containers.
        return _measurementsContainerDictionary;
    }

    /// <summary>
    /// Устанавливает событие на основе контейнера события.
    /// </summary>
    /// <param name="eventContainer">Контейнер события.</param>
    public void SetEvent(EventContainer eventContainer)
    {
        // Both identifiers are read before branching because most branches need one or both; a
        // branch that lacks one it needs returns without contacting the device.
        object? transmitter = eventContainer.GetValue(IdValueEnum.TransmitterName);
        object? reciever = eventContainer.GetValue(IdValueEnum.Cloud_Id);
        // Branches are tested in order and only the first key found is handled, so an event
        // carrying several request keys runs just one request.
        if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_RssiSimple))
        {
            if (transmitter == null) return;
            // This goes through the single-argument overload, which also does nothing when the
            // transmitter is an empty string.
            ExecuteCommunicationAttempts<bool>(GetAndRewriteCurrentMeasurement, transmitter);
        }
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_Mode_FastLog))
        {
            if (transmitter == null) return;
            // The lambda form uses the plain overload, which has no empty-string check on the
            // transmitter.
            ExecuteCommunicationAttempts(() => MulticastStartModeAndGetResult(transmitter, Communication.Eeprom.Families.IRM1.LoRa.Enums.Mode.FastLog));
        }
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_Mode_Normal))
        {
            ExecuteCommunicationAttempts(() => MulticastStartModeAndGetResult(transmitter, Communication.Eeprom.Families.IRM1.LoRa.Enums.Mode.Normal));
        }
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_FastLog_Adress))
        {
            // The address must arrive as a boxed ushort, because GetAndRewriteFastLogMeasurement
            // unboxes it with a direct cast; any other type throws inside the retry loop, is
            // retried once and is then rethrown.
            object? fastLogAdress = eventContainer.GetValue(IdValueEnum.FastLogAdress);
            if (transmitter == null || fastLogAdress == null) return;
            // The two-argument lambda matches the overload that has a receiver slot, so the
            // address travels in that slot.
            ExecuteCommunicationAttempts<bool>((transmitter, fastLogAdress) => GetAndRewriteFastLogMeasurement(transmitter, fastLogAdress), transmitter, fastLogAdress, CommunicationAttempts);
        }
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_FastLog_SamplesRange))
        {
            // Both bounds are read as strings and parsed later; a bound that does not parse makes
            // the handler return false without any device call.
            object? startDate = eventContainer.GetValue(IdValueEnum.StartDateFastLog);
            object? endDate = eventContainer.GetValue(IdValueEnum.EndDateFastLog);
            if (transmitter == null || startDate == null || endDate == null) return;
            // T is object here, so startDate and endDate fill the two generic parameters of the
            // three-argument overload.
            ExecuteCommunicationAttempts<object>(GetAndRewriteFastLogSamplesRange, transmitter, startDate, endDate);
        }
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_Pairing_SearchForAvailableDevices))
        {
            if (transmitter == null) return;
            // The result of the search is stored under the transmitter's own key, not under the
            // devices it finds.
            ExecuteCommunicationAttempts<bool>(GetAndRewriteAvailableDevices, transmitter);
        }
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_Pairing_PairDevice))
        {
            if (transmitter == null || reciever == null) return;
            // Pairing, unpairing, connecting and disconnecting each pass the receiver and an
            // explicit attempt count of one.
            ExecuteCommunicationAttempts<bool>(PairDeviceAndGetResult, transmitter, reciever, CommunicationAttempts);
        }
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_Pairing_UnpairDevice))
        {
            if (transmitter == null || reciever == null) return;
            ExecuteCommunicationAttempts<bool>(UnpairDeviceAndGetResult, transmitter, reciever, CommunicationAttempts);
        }
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_Pairing_PairedDevices))
        {
            // No device request is made here. Every stored container is reset to placeholders; the
            // keys stay, and so do the PairedDevices and ClientDeviceID text lists, because
            // InitMeasurementContainer does not touch those keys.
            foreach (MeasurementsContainer item in _measurementsContainerDictionary.Values)
            {
                InitMeasurementContainer(item);
            }
        }                   
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ProtocolRequest_EditTimedate))
        {
            // The date is taken as a string and parsed in MulticastSetDateAndGetResult.
            object? date = eventContainer.GetValue(IdValueEnum.CaptureTime_Date);
            if (transmitter == null || date == null) return;
            ExecuteCommunicationAttempts(()=>MulticastSetDateAndGetResult(transmitter, date));
        }
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_Pairing_Connect))
        {
            if (transmitter == null || reciever == null) return;
            ExecuteCommunicationAttempts<bool>(ConnectDevice, transmitter, reciever, CommunicationAttempts);
        }
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_Pairing_GetRSSI))
        {
            // Only the receiver is required; the handler below does not use it and queries
            // identification instead.
            if (reciever == null) return;
            ExecuteCommunicationAttempts(()=>GetDeviceId(reciever));
        }
        else if (eventContainer.ContainerResults.ContainsKey(IdValueEnum.ShortMeasurements_Pairing_Disconnect))
        {
            if (transmitter == null || reciever == null) return;
            ExecuteCommunicationAttempts<bool>(DisconnectDevice, transmitter, reciever, CommunicationAttempts);
        }                                           
    }

    /// <summary>
    /// Runs a handler that takes no arguments. Trace with both limits at 1: a first exception
    /// raises exceptionCount to 1 and steps i back to -1, so the loop increments it to 0 and calls
    /// the handler again; a second exception finds exceptionCount equal to ExceptionCounter and
    /// rethrows. A false return simply ends the single pass.
    /// </summary>
    private void ExecuteCommunicationAttempts(Func<bool> f)
    {
        int exceptionCount = 0;
        for (var i = 0; i < CommunicationAttempts; i++)
        {
            try
            {
                if (f.Invoke())
                {
                    break;
                }
            }
            catch
            {
                if (exceptionCount == ExceptionCounter)
                {
                    throw;
                }

                exceptionCount++;
                // Stepping the index back cancels the loop increment, so a call that throws does
                // not use up an attempt.
                i--;
            }
        }
    }
    
     /// <summary>
     /// T is not used in the body; it only separates the overloads. The cast to string runs inside
     /// the try block, so a transmitter that is not a string counts as an exception and is retried
     /// once.
     /// </summary>
     private void ExecuteCommunicationAttempts<T>(Func<object,bool> f, object transmitter)
     {
         int exceptionCount = 0;
         for (var i = 0; i < CommunicationAttempts; i++)
         {
             try
             {
                 // A null or empty transmitter name ends the loop before the handler runs, so no
                 // request is sent and nothing is reset.
                 if (string.IsNullOrEmpty((string)transmitter))
                 {
                     break;
                 }
                 if (f.Invoke(transmitter))               
                 {
                     break;                              
                 }
             }
             catch
             {
                 if (exceptionCount == ExceptionCounter)
                 {
                     throw;                    
                 }
 
                 exceptionCount++;
                 i--;
             }
         }
     }
     /// <summary>
     /// Callers pass the attempt count explicitly, and the default equals the same constant. The
     /// receiver is handed on untouched.
     /// </summary>
     private void ExecuteCommunicationAttempts<T>(Func<object,object,bool> f, object transmitter, object? reciever, int communicationAttempts=CommunicationAttempts)
     {
         int exceptionCount = 0;
         for (var i = 0; i < communicationAttempts; i++)
         {
             try
             {
                 // Only an empty string stops the loop here; a null transmitter passes this test
                 // and reaches the handler.
                 if ((string)transmitter == string.Empty) 
                 {
                     break;
                 }
                 if (f.Invoke(transmitter, reciever))
                 {
                     break;                            
                 }
             }
             catch
             {
                 if (exceptionCount == ExceptionCounter)
                 {
                     throw;                 
                 }
 
                 exceptionCount++;
                 i--;
             }
         }
     }
     /// <summary>
     /// Used with T as object for the fast-log range: a transmitter plus two parameters of the same
     /// type. A null transmitter passes the empty-name check and reaches the handler.
     /// </summary>
     private void ExecuteCommunicationAttempts<T>(Func<object?,T,T,bool> f, object? transmitter,T param,T secondParam)
     {
         int exceptionCount = 0;
         for (var i = 0; i < CommunicationAttempts; i++)
         {
             try
             {
                 if (transmitter != null && (string)transmitter == string.Empty) 
                 {
                     break;
                 }
                 if (f.Invoke(transmitter, param, secondParam))
                 {
                     break;                            
                 }
             }
             catch
             {
                 if (exceptionCount == ExceptionCounter)
                 {
                     throw;                 
                 }
 
                 exceptionCount++;
                 i--;
             }
         }
     }

     /// <summary>
     /// The receiver argument is not read. The handler asks the controller for identification and
     /// files each device in the reply under its serial number.
     /// </summary>
     private bool GetDeviceId(object? reciever)
     {
         var container = SerialController.GetIdentification();
         // If either array is missing, the reply counts as failed: every stored container is reset
         // and false is returned, so the loop makes no further attempt.
         if (container.SerialNumber == null || container.FirmwareVersion == null)
         {
             ClearAllContainers();
             return false;
         }

         // The loop length comes from FirmwareVersion, while the other arrays are indexed with the
         // same i, so the reply arrays are expected to be parallel and at least as long.
         for (var i = 0; i < container.FirmwareVersion.Length; i++)
         {
             if (container.SerialNumber[i] != null)
             {
                 // An existing container for the serial number is reused, so earlier values under
                 // other keys stay with it.
                 var measurementsContainer = new MeasurementsContainer([]);
                 if (_measurementsContainerDictionary.ContainsKey(container.SerialNumber[i]))
                 {
                     measurementsContainer = _measurementsContainerDictionary[container.SerialNumber[i]];
                 }                    
                    
                 measurementsContainer.AddToContainer(IdValueEnum.OutdoorPanelMeterFW,   container.FirmwareVersion[i].ToString());
                 measurementsContainer.AddToContainer(IdValueEnum.OutdoorPanelName,      container.SerialNumber[i].ToString());
                 measurementsContainer.AddToContainer(IdValueEnum.MeterType,             container.DeviceName[i].ToString());
                 measurementsContainer.AddToContainer(IdValueEnum.CloudRSSI,             container.Rssi[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.CloudSNR,              container.Snr[i]);
                    
                 // For a reused container, TryAdd finds the key and leaves the dictionary as it
                 // is; only new serial numbers add entries.
                 _measurementsContainerDictionary.TryAdd(container.SerialNumber[i],      measurementsContainer);
             }
         }
         // True is returned whenever both arrays exist, even if every serial number was null.
         return true;
     }

     /// <summary>
     /// Очищает все контейнеры измерений.
     /// </summary>
     public void ClearAllContainers()
     {
         // Values are reset in place and no key is removed, so entries survive and keep whatever
         // keys InitMeasurementContainer leaves alone.
         foreach (MeasurementsContainer item in _measurementsContainerDictionary.Values)
         {
             InitMeasurementContainer(item);
         }
     }

     /// <summary>
     /// Requests the current measurement for the transmitter and files one container per reporting
     /// device, keyed by that device's name.
     /// </summary>
     private bool GetAndRewriteCurrentMeasurement(object transmitter)
     {
         var result = false;
         var container = SerialController.GetCurrentMeasurrment((string)transmitter);
         // The reset comes before the reply is checked, so after a failed or empty reply every
         // container holds placeholders rather than older readings.
         ClearAllContainers();

         // Result is only null-checked; its values are not read in this method.
         if (container.Result == null || container.Transmitter == null)
         {
             return false;
         }

         for (var i = 0; i < container.Transmitter.Length; i++)
         {
             if (container.Transmitter[i] != null)
             {
                 var measurementsContainer = new MeasurementsContainer([]);
                 
                 if (_measurementsContainerDictionary.TryGetValue(container.Transmitter[i], out MeasurementsContainer? value))                 
                 {
                     measurementsContainer = value;
                 }
                 measurementsContainer.AddToContainer(IdValueEnum.OutdoorPanelName,      container.Transmitter[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.CaptureTime_Date,      container.Date[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.CaptureTime_RadStdDev, container.Irradiation[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.MeanTemp_Temp,         container.TemperatureA[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.PanelTemp_Temp,        container.TemperaturePv[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.Azimuth,               container.Azimuth[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.Incline,               container.Tilt[i]);
                 // Marks the container as holding a current-measurement reply; the next reset
                 // removes this marker.
                 measurementsContainer.AddToContainer(IdValueEnum.ShortMeasurements_RssiSimple,0);
                 measurementsContainer.AddToContainer(IdValueEnum.CloudRSSI,             container.Rssi[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.CloudSNR,              container.Snr[i]);
                    
                 _measurementsContainerDictionary.TryAdd(container.Transmitter[i],       measurementsContainer);
                 result = true;
             }
         }
         // True only if at least one entry in the reply had a non-null transmitter.
         return result;
     }
     
     /// <summary>
     /// Reads the fast-log sample at the given address and files one container per reporting
     /// device, keyed by its name and tagged with the address it came from.
     /// </summary>
     private bool GetAndRewriteFastLogMeasurement(object transmitter, object fastLogAdress)
     {
         var result = false;                 
         // Direct unboxing to ushort throws unless the address arrived as a boxed ushort.
         var container = SerialController.GetFastLogMemoryMeasurements((string)transmitter, (ushort)fastLogAdress);
         ClearAllContainers();

         if (container.Transmitter == null)
         {
             return false;
         }

         for (var i = 0; i < container.Transmitter.Length; i++)
         {
             if (container.Transmitter[i] != null)
             {
                 var measurementsContainer = new MeasurementsContainer([]);
                 if (_measurementsContainerDictionary.TryGetValue(container.Transmitter[i], out MeasurementsContainer? value))                 
                 {
                     measurementsContainer = value;
                 }
                 measurementsContainer.AddToContainer(IdValueEnum.OutdoorPanelName,    container.Transmitter[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.CaptureTime_Date,    container.Date[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.CaptureTime_RadStdDev, container.Irradiation[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.MeanTemp_Temp,         container.TemperatureA[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.PanelTemp_Temp,        container.TemperaturePv[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.FastLogAdress,         fastLogAdress);
                 measurementsContainer.AddToContainer(IdValueEnum.ShortMeasurements_Mode_FastLog,0);
                 // The per-device result flag is stored as a byte code: 0x01 when it is set, 0x02
                 // when it is not.
                 measurementsContainer.AddToContainer(IdValueEnum.LastSaveSuccess,         container.Result[i] ?(byte)0x01:(byte)0x02);
                 measurementsContainer.AddToContainer(IdValueEnum.CloudRSSI,             container.Rssi[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.CloudSNR,              container.Snr[i]);
                    
                 _measurementsContainerDictionary.TryAdd(container.Transmitter[i],       measurementsContainer);
                 result = true;
             }
         }
         return result;
     }
     
     /// <summary>
     /// Asks for the number of fast-log samples between two times, and the address of the first
     /// one, and stores both per reporting device.
     /// </summary>
     private bool GetAndRewriteFastLogSamplesRange(object transmitter, object startDate, object endDate)
     {
         var result = false;

         // TryParse uses the current culture's formats. A failure returns false before any request
         // and before any reset, so the stored containers keep their values.
         if (!DateTime.TryParse((string)startDate, out var dateTime))
         {
             return false;
         }
         // SpecifyKind only relabels the parsed value as UTC without shifting it: a string parsed
         // as 12:00 is sent as 12:00 UTC, whatever the local offset.
         var tmpDateTimeStart = DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
         if (!DateTime.TryParse((string)endDate, out var dateTimeEnd))
         {
             return false;
         }
         var tmpDateTimeEnd = DateTime.SpecifyKind(dateTimeEnd, DateTimeKind.Utc);
         var container = SerialController.GetFastLogSamplesRange((string)transmitter, tmpDateTimeStart, tmpDateTimeEnd);
         ClearAllContainers();

         // NumberOfSamples is checked along with Transmitter because it is indexed for every
         // non-null device below.
         if (container.Transmitter == null || container.NumberOfSamples==null)
         {
             return false;
         }

         for (var i = 0; i < container.Transmitter.Length; i++)
         {
             if (container.Transmitter[i] != null)
             {
                 var measurementsContainer = new MeasurementsContainer([]);
                 if (_measurementsContainerDictionary.TryGetValue(container.Transmitter[i], out MeasurementsContainer? value))                 
                 {
                     measurementsContainer = value;
                 }
                 measurementsContainer.AddToContainer(IdValueEnum.OutdoorPanelName,              container.Transmitter[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.NumberOfFastLogSamples,        container.NumberOfSamples[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.FastLogFirstSample,            container.AdressOfFirstSample[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.LastSaveSuccess,               container.Result[i] ?(byte)0x01:(byte)0x02);
                 measurementsContainer.AddToContainer(IdValueEnum.CloudRSSI,                     container.Rssi[i]);
                 measurementsContainer.AddToContainer(IdValueEnum.CloudSNR,                      container.Snr[i]);
                    
                 _measurementsContainerDictionary.TryAdd(container.Transmitter[i],       measurementsContainer);
                 result = true;
             }
         }
         return result;
     }

     /// <summary>
     /// Searches for devices the transmitter can reach. Their names go into a space-separated list
     /// under PairedDevices in the transmitter's own container, together with RSSI and SNR from the
     /// reply.
     /// </summary>
     private bool GetAndRewriteAvailableDevices(object transmitter)
     {
         var result = false;
         var container = SerialController.GetAvailableDevices();
         ClearAllContainers();

         // With no list in the reply, the transmitter's entry is replaced by an empty container,
         // which drops its earlier list, and false is returned.
         if (container.AvailableDevices == null)
         {
             _measurementsContainerDictionary[(string)transmitter] = new MeasurementsContainer([]);
             return false;
         }
         // j tracks the position in AvailableDevices so that the matching Rssi and Snr entries are
         // read; it also advances past skipped null entries.
         var j = 0;
         foreach (string? item in container.AvailableDevices)
         {
             if (item == null)
             {
                 j++;
                 continue;
             }
            
             // If the transmitter has no entry yet, the first non-null device creates one, and
             // later devices are added to that same container.
             if (_measurementsContainerDictionary.ContainsKey((string)transmitter))
             {
               // Names already in the list are not appended again. Because resets do not touch
               // PairedDevices, names from earlier searches stay in the list.
               AddTextValueToContainerKey(IdValueEnum.PairedDevices, item, _measurementsContainerDictionary[(string)transmitter]);
               _measurementsContainerDictionary[(string)transmitter].AddToContainer(IdValueEnum.CloudRSSI, container.Rssi[j]);
               _measurementsContainerDictionary[(string)transmitter].AddToContainer(IdValueEnum.CloudSNR, container.Snr[j]);
             }
             else
             {
                 var measurementsContainer = new MeasurementsContainer([]);
                 AddTextValueToContainerKey(IdValueEnum.PairedDevices, item,measurementsContainer );               
                 measurementsContainer.AddToContainer(IdValueEnum.CloudRSSI,             container.Rssi[j]);
                 measurementsContainer.AddToContainer(IdValueEnum.CloudSNR,              container.Snr[j]);
                 _measurementsContainerDictionary.TryAdd((string)transmitter,                 measurementsContainer);
             }
             j++;
             result = true;
         }
         return result;
     }
     
     /// <summary>
     /// Sends a new date to the transmitter and records name, RSSI and SNR for every device that
     /// answered.
     /// </summary>
     private bool MulticastSetDateAndGetResult(object transmitter, object date)
     {
         var result = false;
         // A date that fails to parse returns false with no request and no reset.
         if (!DateTime.TryParse((string)date, out var newDate))
         {
             return false;
         }
         var tmpDate = DateTime.SpecifyKind(newDate, DateTimeKind.Utc);
         var container = SerialController.SetDate((string)transmitter, tmpDate);

         ClearAllContainers();

         if (container.Transmitter == null)
         {
             return false;
         }

         var j = 0;
         foreach (string? item in container.Transmitter)
         {
             if (item == null)
             {
                 j++;
                 continue;
             }
             var measurementsContainer = new MeasurementsContainer([]);
             // The dictionary is keyed by the name each device reports, which may differ from the
             // transmitter that sent the request.
             if (_measurementsContainerDictionary.TryGetValue(item, out MeasurementsContainer? value))
             {
                 measurementsContainer = value;
             }
             measurementsContainer.AddToContainer(IdValueEnum.OutdoorPanelName,container.Transmitter[j]);
             measurementsContainer.AddToContainer(IdValueEnum.CloudRSSI,container.Rssi[j]);
             measurementsContainer.AddToContainer(IdValueEnum.CloudSNR,container.Snr[j]);
             _measurementsContainerDictionary.TryAdd(item,measurementsContainer);
             result = true;
             j++;
         }
         return result;
     }
     
     /// <summary>
     /// Switches the transmitter to the requested mode and records the mode each device reports
     /// back.
     /// </summary>
     private bool MulticastStartModeAndGetResult(object transmitter, Communication.Eeprom.Families.IRM1.LoRa.Enums.Mode mode)
     {
         var result = false;
                 
         var container    = SerialController.SetMode((string)transmitter, mode);

         // The reset removes any earlier FastLog marker, so below it is set again only for devices
         // that report FastLog.
         ClearAllContainers();

         if (container.Transmitter == null)
         {
             return false;
         }

         var j = 0;
         foreach (string? item in container.Transmitter)
         {
             if (item == null)
             {
                 j++;
                 continue;
             }
             // Devices not already in the dictionary get no entry, though they still make the
             // result true.
             if (_measurementsContainerDictionary.ContainsKey(item))
             {
                 _measurementsContainerDictionary[item].AddToContainer(IdValueEnum.ProtocolResponseStatus,container.Mode[j]);
                 _measurementsContainerDictionary[item].AddToContainer(IdValueEnum.CloudRSSI,container.Rssi[j]);
                 _measurementsContainerDictionary[item].AddToContainer(IdValueEnum.CloudSNR,container.Snr[j]);
                 _measurementsContainerDictionary[item].AddToContainer(IdValueEnum.OutdoorPanelName,container.Transmitter[j]);
                 // The marker follows the mode the device reported, not the one requested; any
                 // other reported mode leaves the marker absent.
                 if (container.Mode[j]== Communication.Eeprom.Families.IRM1.LoRa.Enums.Mode.FastLog)
                    _measurementsContainerDictionary[item].AddToContainer(IdValueEnum.ShortMeasurements_Mode_FastLog,0);
                 else
                 {
                     _measurementsContainerDictionary[item].RemoveKeyFromContainer(IdValueEnum.ShortMeasurements_Mode_FastLog);
                 }
             }
             result = true;
             j++;
         }
         return result;
     }

     /// <summary>
     /// Pairs the receiver with the transmitter; stored containers are not reset first.
     /// </summary>
     private bool PairDeviceAndGetResult(object transmitter, object? reciever)
     {
         var result = false;        
         var container = SerialController.SetPairing((string)transmitter, (string)reciever!);

         var j = 0;

         if (container.Transmitter == null)
         {
             return false;
         }

         foreach (string? item in container.Transmitter)
         {
             if (item == null)
             {
                 j++;
                 continue;
             }

             // Only the reply entry that matches the receiver and has its result flag set counts.
             // Other entries are skipped, and the loop stops at the first match.
             if (item == (string)reciever! && container.Result[j])
             {
                 // After a successful pairing, the transmitter connects to the receiver, sets
                 // Normal mode and disconnects, in that order. Their replies are not checked, and
                 // an exception from any of them makes the retry loop repeat the whole pairing
                 // once.
                 SerialController.SetConnected((string)transmitter, (string)reciever!);
                 SerialController.SetMode((string)transmitter, Communication.Eeprom.Families.IRM1.LoRa.Enums.Mode.Normal);
                 SerialController.SetDisconnected((string)transmitter, (string)reciever!);
                 if (_measurementsContainerDictionary.ContainsKey((string)transmitter))
                 {
                     // The receiver moves from the list of available devices to the list of client
                     // devices held under the transmitter.
                     AddTextValueToContainerKey(IdValueEnum.ClientDeviceID, item, _measurementsContainerDictionary[(string)transmitter]);
                     RemoveTextValueFromContainerKey(IdValueEnum.PairedDevices, item, _measurementsContainerDictionary[(string)transmitter]);
                     _measurementsContainerDictionary[(string)transmitter].AddToContainer(IdValueEnum.CloudRSSI, container.Rssi[j]);
                     _measurementsContainerDictionary[(string)transmitter].AddToContainer(IdValueEnum.CloudSNR, container.Snr[j]);
                 }
                 else
                 {
                     // On a new container the removal finds no key and does nothing, so only the
                     // client list is created.
                     var measurementsContainer = new MeasurementsContainer([]);
                     RemoveTextValueFromContainerKey(IdValueEnum.PairedDevices, item,measurementsContainer );
                     AddTextValueToContainerKey(IdValueEnum.ClientDeviceID, item,measurementsContainer );                
                     measurementsContainer.AddToContainer(IdValueEnum.CloudRSSI,             container.Rssi[j]);
                     measurementsContainer.AddToContainer(IdValueEnum.CloudSNR,              container.Snr[j]);
                     // Add cannot collide here, because this branch runs only when the transmitter
                     // key is absent.
                     _measurementsContainerDictionary.Add((string)transmitter,measurementsContainer);
                 }
                 result = true;
                 break;
             }
             j++;
         }
         return result;
     }

     /// <summary>
     /// Makes the transmitter forget the receiver and, on success, drops the receiver from the
     /// client list and from the dictionary.
     /// </summary>
     private bool UnpairDeviceAndGetResult(object transmitter, object? reciever)
     {
         var result = false;                 
         var container = SerialController.SetPairingForgot((string)transmitter, (string)reciever!);
         // If the receiver has no entry, the reset below acts on this local container, which is
         // never stored.
         var measurementsContainer = new MeasurementsContainer([]);
         if (_measurementsContainerDictionary.TryGetValue((string)reciever!, out MeasurementsContainer? value))                 
         {
             measurementsContainer = value;
         }
         // The receiver's container is reset before the reply is checked, so even a failed request
         // clears its readings.
         InitMeasurementContainer(measurementsContainer);
         if (container.Transmitter == null)
         {
             return false;
         }

         var j = 0;
         foreach (string? item in container.Transmitter)
         {
             if (item == null)
             {
                 j++;
                 continue;
             }
             if (item == (string)reciever! && container.Result[j])
             {
                 if (_measurementsContainerDictionary.ContainsKey((string)transmitter))
                 {
                     RemoveTextValueFromContainerKey(IdValueEnum.ClientDeviceID, item, _measurementsContainerDictionary[(string)transmitter]);
                 }
                 // Removing the receiver's entry discards its whole container, including any lists
                 // kept in it.
                 if (_measurementsContainerDictionary.ContainsKey((string)reciever))
                 {
                     _measurementsContainerDictionary.Remove((string)reciever);
                 }
                 result = true;
                 break;
             }
             j++;
         }
         return result;
     }
     
     /// <summary>
     /// Connects the transmitter to the receiver and stores the link's RSSI, SNR and name under the
     /// receiver's key.
     /// </summary>
     private bool ConnectDevice(object transmitter, object? reciever)
     {
         var result = false;                 
         var container = SerialController.SetConnected((string)transmitter, (string)reciever!);
         // When the receiver has no entry yet, this fresh container is reset and, on success,
         // added under the receiver's name.
         var measurementsContainer = new MeasurementsContainer([]);
         if (_measurementsContainerDictionary.TryGetValue((string)reciever!, out MeasurementsContainer? value))                 
         {
             measurementsContainer = value;
         }
         InitMeasurementContainer(measurementsContainer);
         if (container.Transmitter == null)
         {
             return false;
         }

         var j = 0;
         foreach (string? item in container.Transmitter)
         {
             if (item == null)
             {
                 j++;
                 continue;
             }
             if (item == (string)reciever! && container.Result[j])
             {
                 measurementsContainer.AddToContainer(IdValueEnum.CloudRSSI,container.Rssi[j]);
                 measurementsContainer.AddToContainer(IdValueEnum.CloudSNR,container.Snr[j]);
                 measurementsContainer.AddToContainer(IdValueEnum.OutdoorPanelName,container.Transmitter[j]);
                 // item equals the receiver here, so this adds the container only if the receiver
                 // was not yet in the dictionary; an existing container has already been updated
                 // in place.
                 _measurementsContainerDictionary.TryAdd(item,measurementsContainer);
                 result = true;
                 break;
             }
             j++;
         }
         return result;
     }


     /// <summary>
     /// Disconnects the receiver and, after resetting its container, stores the reported RSSI and
     /// SNR under its key.
     /// </summary>
     private bool DisconnectDevice(object transmitter, object? reciever)
     {
         var result = false;     
         var container= SerialController.SetDisconnected((string)transmitter, (string)reciever!);
         var measurementsContainer = new MeasurementsContainer([]);
         if (_measurementsContainerDictionary.TryGetValue((string)reciever!, out MeasurementsContainer? value))                 
         {
             measurementsContainer = value;
         }
         InitMeasurementContainer(measurementsContainer);
         if (container.Transmitter == null)
         {
             return false;
         }
         var j = 0;
         foreach (string? item in container.Transmitter)
         {
             if (item == null)
             {
                 j++;
                 continue;
             }

             if (item == (string)reciever! && container.Result[j])
             {
                 measurementsContainer.AddToContainer(IdValueEnum.CloudRSSI,container.Rssi[j]);
                 measurementsContainer.AddToContainer(IdValueEnum.CloudSNR,container.Snr[j]);
                 // Transmitter[j] is the matched item, which equals the receiver.
                 _measurementsContainerDictionary.TryAdd(container.Transmitter[j],measurementsContainer);
                 result = true;
                 break;
             }
             j++;
         }
         return result;
     }
     
      /// <summary>
      /// Appends a value to a space-separated text list stored under a key. Example: with no key
      /// present, adding A stores A; adding B then gives A B; adding A again leaves A B.
      /// </summary>
      private static void AddTextValueToContainerKey(object key, object? value, MeasurementsContainer container)
     {
         if (value == null)
         {
             return;
         }

         // Works on ContainerResults directly. The separator is placed only when the stored text
         // is not empty, so the list never starts with a space.
         if (container.ContainerResults.ContainsKey(key))
         {
             if (!container.ContainerResults[key].ToString()!.Contains(value.ToString()!))
             {
                 container.ContainerResults[key] += (container.ContainerResults[key].ToString()!.Length > 0 ? _separator[0].ToString() : string.Empty) + value;
             }
         }
         else
         {
             container.ContainerResults.Add(key,value.ToString());
         }
     }
     
     /// <summary>
     /// Removes a value from a space-separated list. Example: from A B C, removing B deletes the
     /// space-prefixed B and leaves A C. From A B, removing A finds no space-prefixed form, so
     /// deleting the bare A leaves a space before B, and the final step strips it to leave B.
     /// </summary>
     private static void RemoveTextValueFromContainerKey(object key, object? value, MeasurementsContainer container)
     {
         if (value == null)
         {
             return;
         }

         if (container.ContainerResults.ContainsKey(key) && container.ContainerResults[key].ToString()!.Contains(value.ToString()!))
         {
             // The space-prefixed form goes first so that removing a middle or last entry leaves
             // no double space behind.
             container.ContainerResults[key] = container.ContainerResults[key].ToString()!.Replace(_separator[0] + value.ToString()!, string.Empty);
             container.ContainerResults[key] = container.ContainerResults[key].ToString()!.Replace(value.ToString()!, string.Empty);
             if (container.ContainerResults[key].ToString()!.StartsWith(_separator[0].ToString()))
             {
                 container.ContainerResults[key] = container.ContainerResults[key].ToString()!.Remove(0, 1);
             }
         }
     }
     
     /// <summary>
     /// Resets a container to placeholders: the Unix epoch in UTC for the capture date, NaN for the
     /// measured values, and zero for RSSI and SNR. It also drops the request markers and fast-log
     /// keys. Names, firmware, type and the PairedDevices and ClientDeviceID lists are left as they
     /// are.
     /// </summary>
     private static void InitMeasurementContainer(MeasurementsContainer container)
     {
         container.AddToContainer(IdValueEnum.CaptureTime_Date,  new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
         container.AddToContainer(IdValueEnum.CaptureTime_RadStdDev, Double.NaN);
         container.AddToContainer(IdValueEnum.MeanTemp_Temp,         Double.NaN);
         container.AddToContainer(IdValueEnum.PanelTemp_Temp,        Double.NaN);
         container.AddToContainer(IdValueEnum.Azimuth,               Double.NaN);
         container.AddToContainer(IdValueEnum.Incline,               Double.NaN);
         container.AddToContainer(IdValueEnum.CloudRSSI,             0.0f);
         container.AddToContainer(IdValueEnum.CloudSNR,              0.0f);                                       
         container.RemoveKeyFromContainer(IdValueEnum.LastSaveSuccess);
         container.RemoveKeyFromContainer(IdValueEnum.FastLogAdress);
         container.RemoveKeyFromContainer(IdValueEnum.NumberOfFastLogSamples);
         container.RemoveKeyFromContainer(IdValueEnum.FastLogFirstSample);
         container.RemoveKeyFromContainer(IdValueEnum.LastSaveSuccess);
         container.RemoveKeyFromContainer(IdValueEnum.ShortMeasurements_RssiSimple);
         container.RemoveKeyFromContainer(IdValueEnum.ShortMeasurements_Mode_FastLog);
         container.RemoveKeyFromContainer(IdValueEnum.ProtocolResponseStatus);
     }    
}
