/*
 * Returns measurement containers keyed by string, one container for each key.
 */
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.ElvaLix;
public interface IRadioDeviceMeasurementsContainers
{
    Dictionary<string, MeasurementsContainer> GetMeasurmentsDictionary();
}
