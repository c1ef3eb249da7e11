/*
 * Declares MRU200 measurement operations at two levels. The low-level calls set the measure
 * channel route and range, drive the generator, integrate, and sample ADC channels. The high-level
 * calls each return a container object for one measurement kind. A 16 Hz multiplier offset is set
 * and read through a matching setter and getter.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200;

public interface IMeasures
{
    /// <summary>
    /// Picks the channel by route, range palette and a byte range within that palette.
    /// </summary>
    void SterringMeasureChannel(RouteEnum routeID, RangesPaletteEnum rangesID, byte range);

    /// <summary>
    /// Count is a byte, so it is at most 255.
    /// </summary>
    double MeasureIntegrator(IntegrationModeEnum mode, byte count);

    void SterringGenerator(float voltage, float current, GenerationModesEnum mode);

    /// <summary>
    /// Returns offset and resistance through out parameters rather than a container.
    /// </summary>
    void MeasureImpact(byte range, float rising, float falling, float soft, out double offset, out double resistance);

    /// <summary>
    /// The mask can combine AdcChannelsEnum bits, for example CHANNEL_0 | CHANNEL_2 gives 5.
    /// </summary>
    double MeasureAdcInternal(AdcChannelsEnum AdcChannelMask, RmsModesEnum Mode);

    void SetMultiplierFrequency16HzOffset(double multiplierFrequency16HzOffset);

    double GetMultiplierFrequency16HzOffset();

    AutoZeroMeasureContainter GetAutoZeroMeasure();

    /// <summary>
    /// The auto-zero value and its enable flag come in as arguments rather than from stored state.
    /// </summary>
    Re2PMeasureContainter GetRe2PMeasumerent(FrequencyEnum frequency, double autoZeroValue, bool autoZeroEnable);
    PreMeasureContainter GetPreMeasumerentRe3P();
    Re3PMeasureContainter GetRe3PMeasumerent(FrequencyEnum frequency, VoltateEnum voltage);
    Re4PMeasureContainter GetRe4PMeasumerent(FrequencyEnum frequency, VoltateEnum voltage);
    Re3PClampsMeasureContainter GetRe3PCMeasumerent(FrequencyEnum frequency, VoltateEnum voltage, double clmapsCalibration);
    Re2ClampsMeasureContainter GetRe2CMeasumerent(FrequencyEnum frequency, double clampsCalibration);
    ResistivityMeasureContainter GetResistivityMeasumerent(FrequencyEnum frequency, int length);

    ImpactMeasureContainter GetImpactyMeasumerent(FrequencyEnum frequency, RiseTimeEnum time);

    CurrentMeasureContainter GetCurrentMeasure(FrequencyEnum frequency, ClampTypesEnum clampTypes);
    double GetClampsCalibration();
}
