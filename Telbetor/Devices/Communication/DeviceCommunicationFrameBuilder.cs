/*
 * Empty abstract base that every TFrameBuilder parameter requires, together with a public
 * parameterless constructor.
 */
namespace Telbetor.Devices.Communication;

public abstract class DeviceCommunicationFrameBuilder
{
}
