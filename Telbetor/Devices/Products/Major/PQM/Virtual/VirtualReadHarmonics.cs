/*
 * Generates simulated harmonic tables for nine series. Each requested series gets a sine-shaped
 * curve over the harmonic orders with random jitter, and each other series is all NaN. The table
 * length comes from the harmonic count. The jitter size, and an optional fixed value written at
 * one order, are read from the shared EditVirtualReadPhases table on each call, so every call
 * returns new random values.
 */
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using System.Linq;
using System;

namespace Telbetor.Devices.Products.Major.PQM.Virtual;

public class VirtualReadHarmonics
{
    private readonly EditVirtualReadPhases _pqmFakeDataCollection;
    
    
    public VirtualReadHarmonics(EditVirtualReadPhases pqmFakeDataCollection)
    {
        _pqmFakeDataCollection = pqmFakeDataCollection;
    }
    
    /// <summary>
    /// Each enabled series is filled separately, so two enabled series in one result differ by
    /// their own jitter.
    /// </summary>
    public ReadHarmonicsResult ReadHarmonics(PhaseConnectorsEnum phase, HarmonicCountEnum harmonicCount,
        bool isIharmAmpI, bool isIharmAmpU, bool isHarmQ, bool isHarmP, bool isHarmAngUI, bool isHarmAngI, bool isHarmAngU, 
        bool isHarmAmpI, bool isHarmAmpU)
    {
        var size = HarmonicCountEnumHelper.HarmonicCountEnumToInt(harmonicCount);
        Harmonic iharmAmpI = new(FillArray(isIharmAmpI, size));
        Harmonic iharmAmpU = new(FillArray(isIharmAmpU, size));
        Harmonic harmQ = new(FillArray(isHarmQ, size));
        Harmonic harmP = new(FillArray(isHarmP, size));
        Harmonic harmAngUI = new(FillArray(isHarmAngUI, size));
        Harmonic harmAngI = new(FillArray(isHarmAngI, size));
        Harmonic harmAngU = new(FillArray(isHarmAngU, size));
        Harmonic harmAmpI = new(FillArray(isHarmAmpI, size));
        Harmonic harmAmpU = new(FillArray(isHarmAmpU, size));
        
        return new ReadHarmonicsResult(iharmAmpI, iharmAmpU, harmQ, harmP, harmAngUI, harmAngI, harmAngU, harmAmpI, harmAmpU);
    }
    
    private float[] FillArray(bool isOn, int size)
    {
        return isOn ? FillArray(size) : FillArrayByNan(size);
    }

    /// <summary>
    /// Spreads one sine period across the table. For size 40, k = 2π/40, so index 0 gives 15, index
    /// 10 gives 25 and index 30 gives 5 before jitter.
    /// </summary>
    private float[] FillArray(int size)
    {
        var result = new float[size];
        var fluctuatingValue = _pqmFakeDataCollection.GetFakeValue(PqmFakeData.FluctuationPercent);
        const float midLevelSine = 15;
        const float amplSine = 10;
        var k = 2 * (float)Math.PI / result.Length;
        for (var i = 0; i < result.Length; i++)
        {
            var value = amplSine * (float)Math.Sin(k * i) + midLevelSine;
            var fluctValue = GetFluctuatingValue(value, fluctuatingValue);
            result[i] = (float)Math.Round(fluctValue, 6);
        }

        var harmonicAmpl = _pqmFakeDataCollection.GetFakeValue(PqmFakeData.HarmonicAmplitude);
        
        if (harmonicAmpl != 0)
        {
            // HarmonicIndex counts from 1 and the cast truncates, so 3 writes result[2]. An index
            // outside the table is ignored. The override replaces the jittered value.
            var index = (int)(_pqmFakeDataCollection.GetFakeValue(PqmFakeData.HarmonicIndex)) - 1;
            if (index >= 0 && index < result.Length)
                result[index] = harmonicAmpl;
        }
        
        return result;
    }
    
    
    private float[] FillArrayByNan(int size)
    {
        return Enumerable.Repeat(float.NaN, size).ToArray();
    }
    
    private float GetFluctuatingValue(float value, float fluctuationPercent)
    {
        // NextDouble is in [0, 1), so the shift is in [−0.5, 0.5) times the percent. With percent
        // 1, a value of 15 becomes something from 14.925 up to 15.075.
        var deltaValuePerToHundred = (((float)new Random().NextDouble() - 0.5f) * fluctuationPercent);
        return value * (100 + deltaValuePerToHundred) / 100;
    }
    
}
