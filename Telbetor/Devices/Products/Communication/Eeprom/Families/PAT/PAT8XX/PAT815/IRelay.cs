using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;
using System.Collections.ObjectModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815;

/// <summary>
/// SetOneRelay and SetRelaysCollection add relays on top of the circuit set by SetRelay.
/// </summary>
public interface IRelay
{
    /// <summary>
    /// Switching channels
    /// </summary>
    /// <param name="range">Range</param>
    /// <param name="calibratedValue">The measured value</param>
    void SetMeasureChannel(byte range, CalibratedValue calibratedValue);

    /// <summary>
    /// Setting the test circuit
    /// </summary>
    /// <param name="calibratedValue">The measured value</param>
    void SetRelay(CalibratedValue calibratedValue);

    /// <summary>
    /// Adding one relay
    /// </summary>
    /// <param name="relay">Relay state</param>
    void SetOneRelay(RelaysEnum relay);

    /// <summary>
    /// Adding relays
    /// </summary>
    /// <param name="relaysCollection">The collection of the relay</param>
    void SetRelaysCollection(Collection<RelaysEnum> relaysCollection);

    /// <summary>
    /// Clearing test relays
    /// </summary>
    /// <param name="calibratedValue">The measured value</param>
    void SetOff(CalibratedValue calibratedValue);
}
