using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;

namespace Telbetor.Devices.Products.Communication;

/// <summary>
/// Drives the meter's RCD test current generator.
/// </summary>
public interface IRcdGenerator
{
    /// <param name="signalType">Shape of the test current.</param>
    /// <param name="amplitude">Current amplitude in amperes.</param>
    /// <param name="multiplier">Multiplier of the amplitude.</param>
    /// <param name="correction">Whether the current correction is applied.</param>
    /// <param name="periods">Number of periods generated.</param>
    void RcdGeneratorTest(SignalType signalType, double amplitude, double multiplier, bool correction, uint periods);

    /// <param name="signalType">Shape of the test current.</param>
    /// <param name="currentRange">Nominal current range of the generator.</param>
    /// <param name="multiplier">Multiplier of the nominal current.</param>
    /// <param name="correction">Whether the current correction is applied.</param>
    /// <param name="periods">Number of periods generated.</param>
    void RcdGeneratorTest(SignalType signalType, RcdCurrentRange currentRange, RCDMultiplier multiplier, bool correction, uint periods);
}
