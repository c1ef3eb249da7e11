/*
 * Returns measurements as a single MeasurementsContainer.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.ElvaLix;

public interface IMeasurementsContainer
{
    MeasurementsContainer GetMeasurments();
}
