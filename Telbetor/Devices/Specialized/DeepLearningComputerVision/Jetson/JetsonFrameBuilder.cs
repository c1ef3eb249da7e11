/*
 * Frame builder for Jetson serial traffic; adds nothing to its base class.
 */
namespace Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson
{
    using Telbetor.Devices.Communication;

    public class JetsonFrameBuilder : DeviceCommunicationFrameBuilder
    {
        public JetsonFrameBuilder()
        {
        }
    }
}
