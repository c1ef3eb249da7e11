// Range bounds and display resolutions named by the MRU earth meter uncertainty tables
// (UncertaintyOfMeasurement.MRU200-MRU10-MRU11-MRU21.cs). Each value is the one its name reads, in volts, amperes,
// ohms, ohm-metres or hertz (V0001 = 0.0001 V, the step of the 9.9999 V band).

namespace Telbetor.Devices.MRU200.Enums
{
    /// <summary>
    /// These are constants, not static readonly fields, so their values are copied into every
    /// assembly that reads them, and after a change those assemblies need rebuilding. Members here
    /// sort by name, not size: by value the order is mA20 (0.02 A), mA200 (0.2 A), mA2000 (2 A),
    /// mA200000 (200 A), A2000 (2000 A).
    /// </summary>
    public static class MRU200ClampCurrentAutoRange
    {
        public const double A2000 = 2000;
        public const double mA20 = 20 * 1e-3;
        public const double mA200 = 200 * 1e-3;
        public const double mA2000 = 2000 * 1e-3;
        /// <summary>
        /// 200000 mA is 200 A, one tenth of A2000.
        /// </summary>
        public const double mA200000 = 200000 * 1e-3;
    }

    /// <summary>
    /// Each step is the named milliamperes times 1e-3, so the values run from 1e-8 A up to 1e-4 A.
    /// </summary>
    public static class MRU200ClampCurrentAutoResolution
    {
        /// <summary>
        /// 0.00001 mA is 10 nA, the finest step in this class.
        /// </summary>
        public const double mA0_00001 = 0.00001 * 1e-3;
        public const double mA0_0001 = 0.0001 * 1e-3;
        public const double mA0_001 = 0.001 * 1e-3;
        public const double mA0_01 = 0.01 * 1e-3;
        public const double mA0_1 = 0.1 * 1e-3;
    }

    /// <summary>
    /// Bands run from OhmM200 (200) up to MOhmM2 (2e6), each ten times the one below.
    /// </summary>
    public static class MRU200EarthResistivityRange
    {
        public const double KOhmM2 = 2 * 1e3;
        public const double KOhmM20 = 20 * 1e3;
        public const double KOhmM200 = 200 * 1e3;
        public const double MOhmM2 = 2 * 1e6;
        public const double OhmM200 = 200;
    }

    /// <summary>
    /// KOhmM0_001 is 0.001 × 1e3 = 1 Ω·m, so it is the coarsest step here, ten times OhmM0_1.
    /// </summary>
    public static class MRU200EarthResistivityResolution
    {
        public const double KOhmM0_001 = 0.001 * 1e3;
        public const double OhmM0_0001 = 0.0001;
        public const double OhmM0_001 = 0.001;
        public const double OhmM0_01 = 0.01;
        public const double OhmM0_1 = 0.1;
    }

    /// <summary>
    /// Only two bands: Ohm200 (200 Ω) and KOhm2 (2000 Ω).
    /// </summary>
    public static class MRU200EarthRs2ClampsRange
    {
        public const double KOhm2 = 2 * 1e3;
        public const double Ohm200 = 200;
    }

    /// <summary>
    /// Five bands, each ten times the one below, from 200 Ω up to MOhm2 (2e6 Ω).
    /// </summary>
    public static class MRU200EarthRs2pRange
    {
        public const double KOhm2 = 2 * 1e3;
        public const double KOhm20 = 20 * 1e3;
        public const double KOhm200 = 200 * 1e3;
        public const double MOhm2 = 2 * 1e6;
        public const double Ohm200 = 200;
    }

    /// <summary>
    /// Three bands: 200 Ω, 2 kΩ and 20 kΩ.
    /// </summary>
    public static class MRU200EarthRs3p4pClampRange
    {
        public const double KOhm2 = 2 * 1e3;
        public const double KOhm20 = 20 * 1e3;
        public const double Ohm200 = 200;
    }

    /// <summary>
    /// Holds the same five values as MRU200EarthRs2pRange, but the 200 kΩ member is spelled Kohm200
    /// here, so code that names KOhm200 does not compile against this class.
    /// </summary>
    public static class MRU200EarthRs3p4pManualRange
    {
        public const double KOhm2 = 2 * 1e3;
        public const double KOhm20 = 20 * 1e3;
        public const double Kohm200 = 200 * 1e3;
        public const double MOhm2 = 2 * 1e6;
        public const double Ohm200 = 200;
    }

    /// <summary>
    /// Two bands, 200 Ω and 2 kΩ.
    /// </summary>
    public static class MRU200EarthRs4pImpacRange
    {
        public const double KOhm2 = 2 * 1e3;
        public const double Ohm200 = 200;
    }

    /// <summary>
    /// Steps of 0.01 Ω and 0.1 Ω.
    /// </summary>
    public static class MRU200ErthRs2ClampsResolution
    {
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    /// <summary>
    /// KOhm0_001 is 0.001 × 1e3 = 1 Ω, ten times coarser than Ohm0_1; the finest step is 0.0001 Ω.
    /// </summary>
    public static class MRU200ErthRs2pResolution
    {
        public const double KOhm0_001 = 0.001 * 1e3;
        public const double Ohm0_0001 = 0.0001;
        public const double Ohm0_001 = 0.001;
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    /// <summary>
    /// Three steps: 0.01 Ω, 0.1 Ω and KOhm0_001, which is 1 Ω.
    /// </summary>
    public static class MRU200ErthRs3p4pClampResolution
    {
        public const double KOhm0_001 = 0.001 * 1e3;
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    /// <summary>
    /// The same five steps as MRU200ErthRs2pResolution, from 0.0001 Ω to 1 Ω.
    /// </summary>
    public static class MRU200ErthRs3p4pManualResolution
    {
        public const double KOhm0_001 = 0.001 * 1e3;
        public const double Ohm0_0001 = 0.0001;
        public const double Ohm0_001 = 0.001;
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    /// <summary>
    /// Steps of 0.01 Ω and 0.1 Ω.
    /// </summary>
    public static class MRU200ErthRs4pImpactResolution
    {
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    /// <summary>
    /// Unlike the other MRU200 resistance classes this one has a 20 Ω band, and its 2 kΩ member is
    /// spelled kOhm2.
    /// </summary>
    public static class MRU200ErthRsElectrodeRange
    {
        public const double Ohm20 = 20;
        public const double Ohm200 = 200;
        public const double kOhm2 = 2 * 1e3;
    }

    /// <summary>
    /// Steps of 0.01 Ω and 0.1 Ω.
    /// </summary>
    public static class MRU200ErthRsElectrodeResolution
    {
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    public static class MRU200FrequencyRange
    {
        public const double Hz = 30; // upper bound of the only frequency band
    }

    /// <summary>
    /// Frequency is shown in 0.01 Hz steps.
    /// </summary>
    public static class MRU200FrequencyResolution
    {
        public const double Hz0_01 = 0.01;
    }

    /// <summary>
    /// A single voltage band of 10 V.
    /// </summary>
    public static class MRU200VoltageAutoRange
    {
        public const double V10 = 10;
    }

    public static class MRU200VoltageAutoResolution
    {
        public const double V0001 = 0.0001;
    }
}

namespace Telbetor.Devices.MRU10.Enums
{
    /// <summary>
    /// Three bands of 20, 200 and 2000 Ω·m; KOhmM2 equals MRU11EarthResistivityRange.OhmM2000 in
    /// value, only named in another unit.
    /// </summary>
    public static class MRU10EarthResistivityRange
    {
        public const double KOhmM2 = 2 * 1e3;
        public const double OhmM20 = 20;
        public const double OhmM200 = 200;
    }

    /// <summary>
    /// Steps from 0.0001 Ω·m to 0.01 Ω·m; none is as coarse as the 1 Ω·m step of MRU200.
    /// </summary>
    public static class MRU10EarthResistivityResolution
    {
        public const double OhmM0_0001 = 0.0001;
        public const double OhmM0_001 = 0.001;
        public const double OhmM0_01 = 0.01;
    }

    /// <summary>
    /// Bands of 20 Ω, 200 Ω, 2 kΩ and 20 kΩ; MRU11EarthRs2pRange and MRU21EarthRs2pRange hold the
    /// same four values under the same names.
    /// </summary>
    public static class MRU10EarthRs2pRange
    {
        public const double KOhm2 = 2 * 1e3;
        public const double KOhm20 = 20 * 1e3;
        public const double Ohm20 = 20;
        public const double Ohm200 = 200;
    }

    /// <summary>
    /// Four steps from 0.0001 Ω to 0.1 Ω, the same in the MRU11 and MRU21 classes of this name.
    /// </summary>
    public static class MRU10ErthRs2pResolution
    {
        public const double Ohm0_0001 = 0.0001;
        public const double Ohm0_001 = 0.001;
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    /// <summary>
    /// The electrode bands, 20 Ω, 200 Ω and 2 kΩ, are the same for MRU200, MRU10, MRU11 and MRU21.
    /// </summary>
    public static class MRU10ErthRsElectrodeRange
    {
        public const double Ohm20 = 20;
        public const double Ohm200 = 200;
        public const double kOhm2 = 2 * 1e3;
    }

    /// <summary>
    /// As for every meter here, electrode steps are 0.01 Ω and 0.1 Ω.
    /// </summary>
    public static class MRU10ErthRsElectrodeResolution
    {
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    /// <summary>
    /// 10 V, the same voltage band as the other meters.
    /// </summary>
    public static class MRU10VoltageAutoRange
    {
        public const double V10 = 10;
    }

    public static class MRU10VoltageAutoResolution
    {
        public const double V0001 = 0.0001;
    }
}

namespace Telbetor.Devices.MRU11.Enums
{
    /// <summary>
    /// Six bands of 10, 20, 100, 200, 1000 and 2000 Ω·m; sorted by name, OhmM20 follows OhmM1000.
    /// </summary>
    public static class MRU11EarthResistivityRange
    {
        public const double OhmM10 = 10;
        public const double OhmM100 = 100;
        public const double OhmM1000 = 1000;
        public const double OhmM20 = 20;
        public const double OhmM200 = 200;
        public const double OhmM2000 = 2000;
    }

    /// <summary>
    /// Steps of 0.001, 0.01 and 0.1 Ω·m.
    /// </summary>
    public static class MRU11EarthResistivityResolution
    {
        public const double OhmM0_001 = 0.001;
        public const double OhmM0_01 = 0.01;
        public const double OhmM0_1 = 0.1;
    }

    /// <summary>
    /// The same four bands as MRU10EarthRs2pRange.
    /// </summary>
    public static class MRU11EarthRs2pRange
    {
        public const double KOhm2 = 2 * 1e3;
        public const double KOhm20 = 20 * 1e3;
        public const double Ohm20 = 20;
        public const double Ohm200 = 200;
    }

    /// <summary>
    /// The same four steps as MRU10ErthRs2pResolution.
    /// </summary>
    public static class MRU11ErthRs2pResolution
    {
        public const double Ohm0_0001 = 0.0001;
        public const double Ohm0_001 = 0.001;
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    /// <summary>
    /// Electrode bands of 20 Ω, 200 Ω and 2 kΩ.
    /// </summary>
    public static class MRU11ErthRsElectrodeRange
    {
        public const double Ohm20 = 20;
        public const double Ohm200 = 200;
        public const double kOhm2 = 2 * 1e3;
    }

    /// <summary>
    /// Steps of 0.01 Ω and 0.1 Ω.
    /// </summary>
    public static class MRU11ErthRsElectrodeResolution
    {
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    /// <summary>
    /// A single voltage band of 10 V.
    /// </summary>
    public static class MRU11VoltageAutoRange
    {
        public const double V10 = 10;
    }

    /// <summary>
    /// Voltage steps of 0.0001 V.
    /// </summary>
    public static class MRU11VoltageAutoResolution
    {
        public const double V0001 = 0.0001;
    }
}

namespace Telbetor.Devices.MRU21.Enums
{
    /// <summary>
    /// The same four bands as MRU10EarthRs2pRange: 20 Ω, 200 Ω, 2 kΩ and 20 kΩ.
    /// </summary>
    public static class MRU21EarthRs2pRange
    {
        public const double KOhm2 = 2 * 1e3;
        public const double KOhm20 = 20 * 1e3;
        public const double Ohm20 = 20;
        public const double Ohm200 = 200;
    }

    /// <summary>
    /// Steps from 0.0001 Ω to 0.1 Ω, each ten times the one before.
    /// </summary>
    public static class MRU21ErthRs2pResolution
    {
        public const double Ohm0_0001 = 0.0001;
        public const double Ohm0_001 = 0.001;
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    /// <summary>
    /// Bands of 20 Ω, 20 kΩ (Ohm20000) and 100 kΩ (Ohm100000); the last is five times the middle
    /// one, not ten.
    /// </summary>
    public static class MRU21ErthRsCountRange
    {
        public const double Ohm100000 = 100000;
        public const double Ohm20 = 20;
        public const double Ohm20000 = 20000;
    }

    /// <summary>
    /// Steps of 0.01 Ω, 1 Ω and 10 Ω, a jump of a hundred between the first two.
    /// </summary>
    public static class MRU21ErthRsCountResolution
    {
        public const double Ohm0_01 = 0.01;
        public const double Ohm1 = 1;
        public const double Ohm10 = 10;
    }

    /// <summary>
    /// Electrode bands of 20 Ω, 200 Ω and 2 kΩ.
    /// </summary>
    public static class MRU21ErthRsElectrodeRange
    {
        public const double Ohm20 = 20;
        public const double Ohm200 = 200;
        public const double kOhm2 = 2 * 1e3;
    }

    /// <summary>
    /// Steps of 0.01 Ω and 0.1 Ω.
    /// </summary>
    public static class MRU21ErthRsElectrodeResolution
    {
        public const double Ohm0_01 = 0.01;
        public const double Ohm0_1 = 0.1;
    }

    /// <summary>
    /// A single voltage band of 10 V.
    /// </summary>
    public static class MRU21VoltageAutoRange
    {
        public const double V10 = 10;
    }

    /// <summary>
    /// Voltage steps of 0.0001 V, as for the other meters.
    /// </summary>
    public static class MRU21VoltageAutoResolution
    {
        public const double V0001 = 0.0001;
    }
}
