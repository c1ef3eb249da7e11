/*
 * Describes one measurement pattern: a measurement type, a flag pattern with its bit mask, a
 * supplement flag, extra global supplement bits, optional pre-measure and measure event
 * containers, and a settled parameter with minimum and maximum. Every constructor overload ends in
 * the seven-argument constructor, filling any omitted argument with a default. An omitted mask
 * becomes the flag pattern's own numeric value, an omitted global value becomes 0, and a single
 * container fills both event slots.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.IStatus;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.ElvaLix.Containers;

public class MeasureSuplementPatterns
{
    /// <summary>
    /// Without event containers: only the flags are matched and supplemented.
    /// </summary>
    public MeasureSuplementPatterns(MeasureType measureType, MeasureFlag measureFlagPattern, MeasureFlag measureFlagSuplement)
        : this(measureType, measureFlagPattern, (ulong)measureFlagPattern, measureFlagSuplement, null, null, 0)
    { }

    /// <summary>
    /// The one container is stored as both the pre-measure and the measure event container, so both
    /// properties refer to the same instance.
    /// </summary>
    public MeasureSuplementPatterns(MeasureType measureType, MeasureFlag measureFlagPattern, MeasureFlag measureFlagSuplement, EventContainer cceventContainer)
        : this(measureType, measureFlagPattern, (ulong)measureFlagPattern, measureFlagSuplement, cceventContainer, cceventContainer, 0)
    { }

    /// <summary>
    /// Same as the single-container overload, but also stores the given global supplement bits
    /// instead of 0.
    /// </summary>
    public MeasureSuplementPatterns(MeasureType measureType, MeasureFlag measureFlagPattern, MeasureFlag measureFlagSuplement, EventContainer cceventContainer, ulong measureFlagsGlobal)
        : this(measureType, measureFlagPattern, (ulong)measureFlagPattern, measureFlagSuplement, cceventContainer, cceventContainer, measureFlagsGlobal)
    { }

    public MeasureSuplementPatterns(MeasureType measureType, MeasureFlag measureFlagPattern, MeasureFlag measureFlagSuplement, EventContainer ccPreMeasureEventContainer, EventContainer ccMeasureEventContainer)
        : this(measureType, measureFlagPattern, (ulong)measureFlagPattern, measureFlagSuplement, ccPreMeasureEventContainer, ccMeasureEventContainer, 0)
    { }

    /// <summary>
    /// Takes an explicit mask instead of deriving it from the flag pattern, so the mask can cover
    /// bits other than the pattern's own.
    /// </summary>
    public MeasureSuplementPatterns(MeasureType measureType, MeasureFlag measureFlagPattern, ulong measureMaskPattern, MeasureFlag measureFlagSuplement, EventContainer ccEventContainer)
        : this(measureType, measureFlagPattern, measureMaskPattern, measureFlagSuplement, ccEventContainer, ccEventContainer, 0)
    { }

    public MeasureSuplementPatterns(MeasureType measureType, MeasureFlag measureFlagPattern, ulong measureMaskPattern, MeasureFlag measureFlagSuplement, EventContainer ccEventContainer, ulong measureFlagsGlobal)
        : this(measureType, measureFlagPattern, measureMaskPattern, measureFlagSuplement, ccEventContainer, ccEventContainer, measureFlagsGlobal)
    { }

    public MeasureSuplementPatterns(MeasureType measureType, MeasureFlag measureFlagPattern, MeasureFlag measureFlagSuplement, EventContainer ccPreMeasureEventContainer, EventContainer ccMeasureEventContainer, ulong measureFlagsGlobal)
        : this(measureType, measureFlagPattern, (ulong)measureFlagPattern, measureFlagSuplement, ccPreMeasureEventContainer, ccMeasureEventContainer, measureFlagsGlobal)
    { }

    /// <summary>
    /// Each instance starts with its own new DeciPat objects. Only the constructor that takes
    /// settled parameters replaces them.
    /// </summary>
    public DeciPat ParameterSetlled { get; set; } = new DeciPat();
    public DeciPat ParameterSetlledMin { get; set; } = new DeciPat();
    public DeciPat ParameterSetlledMax { get; set; } = new DeciPat();

    /// <summary>
    /// Target of every other constructor. When the caller gave no mask, the mask arrives as the
    /// pattern cast to ulong: a pattern whose value is 4 gets mask 4.
    /// </summary>
    public MeasureSuplementPatterns(MeasureType measureType, MeasureFlag measureFlagPattern, ulong measureMaskPattern, MeasureFlag measureFlagSuplement, EventContainer ccPreMeasureeventContainer, EventContainer ccMeasureeventContainer, ulong measureFlagsGlobal = 0)
    {
        MeasureType = measureType;
        MeasureFlagPattern = measureFlagPattern;
        MeasureMaskPattern = measureMaskPattern;
        MeasureFlagSuplement = measureFlagSuplement;
        CcPreMeasureEventContainer = ccPreMeasureeventContainer;
        CcMeasureEventContainer = ccMeasureeventContainer;
        MeasureFlagGlobalSuplement = measureFlagsGlobal;
    }

    /// <summary>
    /// Chains with the pattern-derived mask and null containers, so both event containers stay
    /// null. Its body then assigns the explicit mask, which replaces the derived one, and stores
    /// the three settled parameter values.
    /// </summary>
    public MeasureSuplementPatterns(MeasureType measureType, MeasureFlag measureFlagPattern, ulong measureMaskPattern, MeasureFlag measureFlagSuplement,
        ulong measureFlagsGlobal, DeciPat parameterSetlled, DeciPat parameretSetlledMin, DeciPat parameretSetlledMax)
        : this(measureType, measureFlagPattern, (ulong)measureFlagPattern, measureFlagSuplement, null, null, measureFlagsGlobal)
    {
        MeasureType = measureType;
        MeasureFlagPattern = measureFlagPattern;
        MeasureFlagSuplement = measureFlagSuplement;
        // This assignment runs after the chained constructor, so the final mask is
        // measureMaskPattern, not the cast pattern.
        MeasureMaskPattern = measureMaskPattern;
        MeasureFlagGlobalSuplement = measureFlagsGlobal;
        ParameterSetlled = parameterSetlled;
        ParameterSetlledMin = parameretSetlledMin;
        ParameterSetlledMax = parameretSetlledMax;
    }

    public MeasureType MeasureType { get; set; }
    public MeasureFlag MeasureFlagPattern { get; set; }
    public ulong MeasureMaskPattern { get; set; }
    public MeasureFlag MeasureFlagSuplement { get; set; }
    /// <summary>
    /// Holds 0 whenever the chosen overload takes no global argument.
    /// </summary>
    public ulong MeasureFlagGlobalSuplement { get; set; }
    /// <summary>
    /// Null when an overload without event containers was used.
    /// </summary>
    public EventContainer? CcPreMeasureEventContainer { get; set; }
    public EventContainer? CcMeasureEventContainer { get; set; }
}
