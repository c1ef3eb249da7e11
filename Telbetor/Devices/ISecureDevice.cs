/*
 * A single call with no arguments and no return value.
 */
namespace Telbetor.Devices
{
    public interface ISecureDevice
    {
        void SecureDevice();
    }
} // namespace Telbetor.Devices
