/*
 * Produces simulated readings for phases L1 to L3, the neutral and the totals. ReadPhases takes
 * base values from the shared EditVirtualReadPhases table and jitters each one. It then derives
 * powers, running energies, harmonic distortion percentages, crest factors and flicker values on
 * the built records. Energies accumulate in instance arrays over the wall-clock time since the
 * previous ReadPhases, because _lastRefreshTime is reset only at its end. The harmonics source
 * handed to ReadPhases replaces the one from the constructor and stays for later calls.
 */
using System;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Major.PQM.Virtual;

public class VirtualReadPhases
{
    private readonly EditVirtualReadPhases _pqmFakeDataCollection;
    
    /// <summary>
    /// May be null. In that case the distortion fields keep whatever the Phase record already held.
    /// </summary>
    private VirtualReadHarmonics _virtualReadHarmonics;
    /// <summary>
    /// Set at construction, so the first read's energy step covers the time since the object was
    /// created.
    /// </summary>
    private DateTime _lastRefreshTime = DateTime.Now;
    
    
    /// <summary>
    /// Running energy sums, one per phase L1 to L3 at its connector's index and one for the totals
    /// at index 3.
    /// </summary>
    private float[] _epPlus = new float[4];
    private float[] _epMinus = new float[4];
    private float[] _eqPlus = new float[4];
    private float[] _eqMinus = new float[4];
    private float[] _es = new float[4];
    /// <summary>
    /// Fixed peak voltage for the crest factor: with Urms 231, Ucf = 250 / 231 ≈ 1.08.
    /// </summary>
    private float _uMax = 250;
    /// <summary>
    /// Fixed peak current for the crest factor: with Irms 1.2, Icf = 2 / 1.2 ≈ 1.67.
    /// </summary>
    private float _iMax = 2;
    public VirtualReadPhases(EditVirtualReadPhases pqmFakeDataCollection, VirtualReadHarmonics virtualReadHarmonics)
    {
        _pqmFakeDataCollection = pqmFakeDataCollection;
        _virtualReadHarmonics = virtualReadHarmonics;
    }
    
    /// <summary>
    /// A disabled flag yields a plain new Phase or TotalPhase. The derived steps below still run on
    /// that record and still fill its computed fields.
    /// </summary>
    public ReadPhasesResult ReadPhases(bool isPhaseL1, bool isPhaseL2, bool isPhaseL3, bool isPhaseN, bool isPhaseTotal,
        VirtualReadHarmonics virtualReadHarmonics)
    {
        _virtualReadHarmonics = virtualReadHarmonics;
        // One jitter percent, read once, applies to every base value of this read.
        var fluctuatingValue = _pqmFakeDataCollection.GetFakeValue(PqmFakeData.FluctuationPercent);
        
        // Each field draws its own random jitter, so the Urms and UrmsP2P of one phase shift
        // independently.
        var phaseL1 = isPhaseL1 ? new Phase
        {
            Urms = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UrmsL1), fluctuatingValue),
            UrmsP2P = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UrmsP2PL1), fluctuatingValue),
            Udc = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UdcL1), fluctuatingValue),
            Irms = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.IrmsL1), fluctuatingValue),
            Idc = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.IdcL1), fluctuatingValue),
            Dpf = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.DpfL1), fluctuatingValue),
            Kfactor = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.KfactorL1), fluctuatingValue),
        } : new Phase();

        var phaseL2 = isPhaseL2 ? new Phase
        {
            Urms = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UrmsL2), fluctuatingValue),
            UrmsP2P = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UrmsP2PL2), fluctuatingValue),
            Udc = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UdcL2), fluctuatingValue),
            Irms = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.IrmsL2), fluctuatingValue),
            Idc = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.IdcL2), fluctuatingValue),
            Dpf = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.DpfL2), fluctuatingValue),
            Kfactor = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.KfactorL2), fluctuatingValue),
        } : new Phase();

        var phaseL3 = isPhaseL3 ? new Phase
        {
            Urms = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UrmsL3), fluctuatingValue),
            UrmsP2P = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UrmsP2PL3), fluctuatingValue),
            Udc = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UdcL3), fluctuatingValue),
            Irms = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.IrmsL3), fluctuatingValue),
            Idc = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.IdcL3), fluctuatingValue),
            Dpf = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.DpfL3), fluctuatingValue),
            Kfactor = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.KfactorL3), fluctuatingValue),
        } : new Phase();

        // The neutral sets no Dpf, and its derived step computes no powers or energies.
        var phaseN = isPhaseN ? new Phase
        {
            Urms = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UrmsN), fluctuatingValue),
            UrmsP2P = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UrmsP2PN), fluctuatingValue),
            Udc = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.UdcN), fluctuatingValue),
            Irms = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.IrmsN), fluctuatingValue),
            Idc = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.IdcN), fluctuatingValue),
            Kfactor = GetFluctuatingValue(_pqmFakeDataCollection.
                GetFakeValue(PqmFakeData.KfactorN), fluctuatingValue),
        } : new Phase();


        
        // U1, U2, I1 and I2 reuse the already jittered L1 and L2 values rather than drawing new
        // ones. A disabled L1 or L2 therefore leaves them at the default Phase values. The
        // frequency comes from the FL1 entry.
        var aggregate = isPhaseTotal ? new TotalPhase
        {
            F = GetFluctuatingValue(_pqmFakeDataCollection.GetFakeValue(PqmFakeData.FL1), fluctuatingValue), // f L1
            Dpf = GetFluctuatingValue(_pqmFakeDataCollection.GetFakeValue(PqmFakeData.DpfTotal), fluctuatingValue),
            Kfactor = GetFluctuatingValue(_pqmFakeDataCollection.GetFakeValue(PqmFakeData.KfactorTotal), fluctuatingValue),
            U0 = GetFluctuatingValue(_pqmFakeDataCollection.GetFakeValue(PqmFakeData.U0Total), fluctuatingValue),
            U1 = phaseL1.Urms,
            U2 = phaseL2.Urms,
            I0 = GetFluctuatingValue(_pqmFakeDataCollection.GetFakeValue(PqmFakeData.I0Total), fluctuatingValue),
            I1 = phaseL1.Irms,
            I2 = phaseL2.Irms
        } : new TotalPhase();
    
        // This runs only after all records exist, because the totals step reads the finished
        // neutral record.
        CalculateComplementaryPhasesL123(phaseL1, PhaseConnectorsEnum.L1, isPhaseL1);
        CalculateComplementaryPhasesL123(phaseL2, PhaseConnectorsEnum.L2, isPhaseL2);
        CalculateComplementaryPhasesL123(phaseL3, PhaseConnectorsEnum.L3, isPhaseL3);
        CalculateComplementaryPhasesN(phaseN, PhaseConnectorsEnum.LNPe, isPhaseN);
        // Totals take the neutral's voltage and current with the total displacement factor.
        CalculateComplementaryPhasesTotal(aggregate, phaseN);

        // Resetting after all sums makes the next read's energy cover the interval from here.
        // Resetting earlier would make this read's energy terms near zero.
        _lastRefreshTime = DateTime.Now;
        return new ReadPhasesResult(phaseL1, phaseL2, phaseL3, phaseN, aggregate);
    }
    
    
    private float GetFluctuatingValue(float value, float fluctuationPercent)
    {
        var deltaValuePerToHundred = (((float)new Random().NextDouble() - 0.5f) * fluctuationPercent);
        return value * (100 + deltaValuePerToHundred) / 100;
    }

    /// <summary>
    /// With the unjittered defaults, L1 gives U·I = 231 × 1.2 = 277.2, P = 277.2 × 0.55 ≈ 152.5, Q
    /// = 277.2 × √(1 − 0.3025) ≈ 231.5 and S = 277.2. A Dpf above 1 makes Q NaN.
    /// </summary>
    private void CalculateComplementaryPhasesL123(Phase phase, PhaseConnectorsEnum phaseConnectors, bool isPhase)
    {
        phase.P = phase.Urms * phase.Irms * phase.Dpf;
        phase.Q = phase.Urms * phase.Irms * (float)Math.Sqrt(1 - Math.Pow(phase.Dpf, 2));
        phase.S = (float)Math.Sqrt(Math.Pow(phase.P, 2) + Math.Pow(phase.Q, 2));
        // S² equals (U·I)² here up to rounding, so D is about zero. If rounding makes the
        // difference negative, Math.Sqrt returns NaN.
        phase.D = (float)Math.Sqrt(Math.Pow(phase.S, 2) - Math.Pow(phase.Urms * phase.Irms, 2));

        // Energy adds power times elapsed hours to this phase's own sums; NaN terms add 0, so a
        // disabled phase keeps its sums.
        var ep = PeriodTime * phase.P;
        // For example, a P of 152.5 W over 2 s, which is 0.000556 h, adds about 0.085 to the sum.
        _epPlus[(int)phaseConnectors] += float.IsNaN(ep) ? 0 : ep;
        phase.EpPlus = _epPlus[(int)phaseConnectors];
        
        var em = PeriodTime * phase.P;
        _epMinus[(int)phaseConnectors] += float.IsNaN(em) ? 0 : em;
        phase.EpMinus = _epMinus[(int)phaseConnectors];
        
        var eq = PeriodTime * phase.Q;
        _eqPlus[(int)phaseConnectors] += float.IsNaN(eq) ? 0 : eq;
        phase.EqPlus = _eqPlus[(int)phaseConnectors];
        
        var eqm = PeriodTime * phase.Q;
        _eqMinus[(int)phaseConnectors] += float.IsNaN(eqm) ? 0 : eqm;
        phase.EqMinus = _eqMinus[(int)phaseConnectors];
        
        var es = PeriodTime * phase.S;
        _es[(int)phaseConnectors] += float.IsNaN(es) ? 0 : es;
        phase.Es = _es[(int)phaseConnectors];
        
        phase.Pf = phase.S == 0 ? float.NaN : phase.P / phase.S;
        // Q over P, e.g. 231.5 / 152.5 ≈ 1.52. A zero P gives NaN.
        phase.Tg = phase.P == 0 ? float.NaN : phase.Q / phase.P;

        
        if (_virtualReadHarmonics is not null)
        {
            // Asks for 40 orders and only the four amplitude series the distortion values need.
            // For a disabled phase those tables are all NaN, so its distortion values come out
            // NaN.
            var readHarmResult = _virtualReadHarmonics.ReadHarmonics(phaseConnectors, HarmonicCountEnum.Count40,
                isPhase, isPhase, false, false, false, false, false, isPhase, isPhase);

            // The R variants divide by the phase's RMS value, and the F variants divide by the
            // table's first entry.
            phase.UthdR = AsRMS(phase.Urms, readHarmResult.HarmAmpU);
            phase.UthdF = AsFundamentalRMS(readHarmResult.HarmAmpU);

            phase.IthdR = AsRMS(phase.Irms, readHarmResult.HarmAmpI);
            phase.IthdF = AsFundamentalRMS(readHarmResult.HarmAmpI);

            phase.UtidR = AsRMS(phase.Urms, readHarmResult.IharmAmpU);
            phase.UtidF = AsFundamentalRMS(readHarmResult.IharmAmpU);

            phase.ItidR = AsRMS(phase.Irms, readHarmResult.IharmAmpI);
            phase.ItidF = AsFundamentalRMS(readHarmResult.IharmAmpI);
        } 
        
        phase.Ucf = phase.Urms == 0 ? float.NaN : _uMax / phase.Urms;
        phase.Icf = phase.Irms == 0 ? float.NaN : _iMax / phase.Irms;
        
        var fluctuatingValue = _pqmFakeDataCollection.GetFakeValue(PqmFakeData.FluctuationPercent);
        // Both flicker values are the phase voltage relative to L1's base voltage, with new
        // jitter. L1 gives about 1.0 and L2 about 232 / 231 ≈ 1.004. Every phase, including N,
        // uses the L1 entry as its reference.
        phase.Pst = GetFluctuatingValue(phase.Urms / _pqmFakeDataCollection.GetFakeValue(PqmFakeData.UrmsL1), fluctuatingValue);
        phase.Plt = GetFluctuatingValue(phase.Urms / _pqmFakeDataCollection.GetFakeValue(PqmFakeData.UrmsL1), fluctuatingValue);
        
    }
    
    /// <summary>
    /// Runs the same distortion, crest-factor and flicker steps as for L1 to L3. It computes no
    /// powers, Pf or Tg and writes no energy sums.
    /// </summary>
    private void CalculateComplementaryPhasesN(Phase phase, PhaseConnectorsEnum phaseConnectors, bool isPhase)
    {
        if (_virtualReadHarmonics is not null)
        {
            var readHarmResult = _virtualReadHarmonics.ReadHarmonics(phaseConnectors, HarmonicCountEnum.Count40,
                isPhase, isPhase, false, false, false, false, false, isPhase, isPhase);

            phase.UthdR = AsRMS(phase.Urms, readHarmResult.HarmAmpU);
            phase.UthdF = AsFundamentalRMS(readHarmResult.HarmAmpU);

            phase.IthdR = AsRMS(phase.Irms, readHarmResult.HarmAmpI);
            phase.IthdF = AsFundamentalRMS(readHarmResult.HarmAmpI);

            phase.UtidR = AsRMS(phase.Urms, readHarmResult.IharmAmpU);
            phase.UtidF = AsFundamentalRMS(readHarmResult.IharmAmpU);

            phase.ItidR = AsRMS(phase.Irms, readHarmResult.IharmAmpI);
            phase.ItidF = AsFundamentalRMS(readHarmResult.IharmAmpI);
        } 
        
        phase.Ucf = phase.Urms == 0 ? float.NaN : _uMax / phase.Urms;
        phase.Icf = phase.Irms == 0 ? float.NaN : _iMax / phase.Irms;

        var fluctuatingValue = _pqmFakeDataCollection.GetFakeValue(PqmFakeData.FluctuationPercent);
        phase.Pst = GetFluctuatingValue(phase.Urms / _pqmFakeDataCollection.GetFakeValue(PqmFakeData.UrmsL1), fluctuatingValue);
        phase.Plt = GetFluctuatingValue(phase.Urms / _pqmFakeDataCollection.GetFakeValue(PqmFakeData.UrmsL1), fluctuatingValue);
    }
    
    /// <summary>
    /// Recomputed from the clock on every access: 1.5 s since the last refresh gives about 0.000417
    /// h.
    /// </summary>
    private float PeriodTime => (float)(DateTime.Now - _lastRefreshTime).TotalHours;

    /// <summary>
    /// Uses the same power and energy formulas as CalculateComplementaryPhasesL123 and stores the
    /// sums in slot 3. With the defaults, U·I = 234 × 1.8 = 421.2 and P ≈ 421.2 × 0.58 ≈ 244.3.
    /// </summary>
    private void CalculateComplementaryPhasesTotal(TotalPhase aggregate, Phase phaseN)
    {
        aggregate.P = phaseN.Urms * phaseN.Irms * aggregate.Dpf;
        aggregate.Q = phaseN.Urms * phaseN.Irms * (float)Math.Sqrt(1 - Math.Pow(aggregate.Dpf, 2));
        aggregate.S = (float)Math.Sqrt(Math.Pow(aggregate.P, 2) + Math.Pow(aggregate.Q, 2));
        aggregate.D = (float)Math.Sqrt(Math.Pow(aggregate.S, 2) - Math.Pow(phaseN.Urms * phaseN.Irms, 2));

        var ep = PeriodTime * aggregate.P;
        _epPlus[3] += float.IsNaN(ep) ? 0 : ep;
        aggregate.EpPlus = _epPlus[3];
        
        var em = PeriodTime * aggregate.P;
        _epMinus[3] += float.IsNaN(em) ? 0 : em;
        aggregate.EpMinus = _epMinus[3];
        
        var eq = PeriodTime * aggregate.Q;
        _eqPlus[3] += float.IsNaN(eq) ? 0 : eq;
        aggregate.EqPlus = _eqPlus[3];
        
        var eqm = PeriodTime * aggregate.Q;
        _eqMinus[3] += float.IsNaN(eqm) ? 0 : eqm;
        aggregate.EqMinus = _eqMinus[3];
        
        var es = PeriodTime * aggregate.S;
        _es[3] += float.IsNaN(es) ? 0 : es;
        aggregate.Es = _es[3];
        
        aggregate.Pf = aggregate.S == 0 ? float.NaN : aggregate.P / aggregate.S;
        aggregate.Tg = aggregate.P == 0 ? float.NaN : aggregate.Q / aggregate.P;
        
        // These ratios are taken against the L1 values copied in ReadPhases, e.g. U2/U1 ≈ 232 /
        // 231 ≈ 1.004 and U0/U1 ≈ 1.22 / 231 ≈ 0.0053. A zero U1 or I1 gives NaN.
        aggregate.U2u1 = aggregate.U1 == 0 ? float.NaN : aggregate.U2 / aggregate.U1;
        aggregate.U0u1 = aggregate.U1 == 0 ? float.NaN : aggregate.U0 / aggregate.U1;
        aggregate.I2i1 = aggregate.I1 == 0 ? float.NaN : aggregate.I2 / aggregate.I1;
        aggregate.I0i1 = aggregate.I1 == 0 ? float.NaN : aggregate.I0 / aggregate.I1;
    }
    
    /// <summary>
    /// Sums the squares of entries 1 to 39, skipping entry 0, and stops early for a shorter table.
    /// It returns that root-sum as a percentage of the given RMS value. An all-NaN table gives NaN.
    /// </summary>
    private float AsRMS(float urms, Harmonic harmonic)
    {
        float[] harmonicTable = harmonic.Table;
        var la = 1;
        var lz = 39;
        var percent = 100;
        
        var sum = 0.0f;
        for (var i = la; i <= lz && i < harmonicTable.Length; i++)
            sum += (float)Math.Pow(harmonicTable[i], 2);
        
        // The factor 100 gives a percentage, e.g. root-sum 23.1 over 231 gives
        // 10.
        return (float)Math.Sqrt(sum) / urms * percent;
    }
    
    /// <summary>
    /// Computes the same root-sum as AsRMS but relative to entry 0 of the table: a root-sum of 30
    /// over an entry 0 of 15 gives 200.
    /// </summary>
    private float AsFundamentalRMS(Harmonic harmonic)
    {
        float[] harmonicTable = harmonic.Table;
        var la = 1;
        var lz = 39;
        var percent = 100;
        
        var sum = 0.0f;
        for (var i = la; i <= lz && i < harmonicTable.Length; i++)
            sum += (float)Math.Pow(harmonicTable[i], 2);
        
        return (float)Math.Sqrt(sum) / harmonicTable[0] * percent;
    }
}
