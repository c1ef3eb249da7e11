/*
 * Returns a bool for the factory test chosen by a byte id.
 */
namespace Telbetor.Devices.ElvaLix;

public interface IAdjustmentFactoryTests
{
    bool CheckFactoryTest(byte testId);
}
