/*
 * Returns measurements as an ordered list of MeasurementsContainer objects.
 */
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.ElvaLix;

public interface IStatisticMeasurementsContainer
{
    List<MeasurementsContainer> GetMeasurmentsList();
}
