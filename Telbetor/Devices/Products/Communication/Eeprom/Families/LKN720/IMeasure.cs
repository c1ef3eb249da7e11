/*
 * Meter calls for this device family. Two calls enter current measurement at a LevelEnum level and
 * return a float. Current source calibration sequences start from a ushort DAC value and have a
 * stop call. One call reads a ChannelAdcEnum channel as a float.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720;

/// <summary>
/// ID функций интерфейса измерителя
/// </summary>
public interface IMeasure
{
    float EnterIntoCurrentMeasurmentMode(LevelEnum level);
    float EnterIntoCurrentMeasurmentUIMode(LevelEnum level);
    void StopCurrentSourceCalibrationSequence();
    void StartCurrentSourceCalibrationSequence(ushort dacValue);
    void StartCurrentSourceCalibrationUISequence(ushort dacValue);
    float AdcChannel(ChannelAdcEnum channelAdc);
}
