using System;
using System.Reflection;
using Telbetor.Devices;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Xunit;

namespace Telbetor.Tests.Devices
{
    /// <summary>
    /// The instruments' uncertainty tables: a reading and a function give range, resolution,
    /// intrinsic error and the two standard uncertainties (resolution / 2√3, error / √3, or error / 2
    /// for the calibrators). Expected values are worked out by hand from each table's row.
    /// </summary>
    [Collection("Devices")]
    public class UncertaintyTests
    {
        private static UncertaintyOfMeasurementResult Table(string table, MeasurementFunction function, double reading)
        {
            try
            {
                return (UncertaintyOfMeasurementResult)typeof(UncertaintyOfMeasurement).GetMethod(table).Invoke(null, new object[] { reading, function });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <param name="sigmas">"3": error / √3, "2": error / 2 (calibrators), "-": error / √3 and no
        /// resolution part (decades).</param>
        [Theory]
        // The first row that contains the reading wins: 1.5 skips 0..0.4 and 0.4..0.8.
        [InlineData("UncertaintyMMR640", MeasurementFunction.MeasureResistance, 1.5, 2, 0.0002, 0.04 * 1.5 + 2e-4 * 2, "3")]
        [InlineData("UncertaintyOfRN1PS", MeasurementFunction.GenerateResistance, 10, 20, 0.0001, 0.04 * 10 + 1.3e-4 * 20, "-")]
        [InlineData("UncertaintyOfCalmetC300", MeasurementFunction.GenerateVoltageAc, 1.0, 6, 0.001, 3e-4 * 1 + 5e-4, "2")]
        // 50 mA, above the 12 mA range, takes the 0.8 A range.
        [InlineData("UncertaintyOfCalmetC300", MeasurementFunction.GenerateCurrentAc, 0.05, 0.8, 0.000001, 3e-4 * 0.05 + 1e-6, "2")]
        [InlineData("UncertaintyOfFluke5520A", MeasurementFunction.GenerateVoltageDc, 5, 11, 1e-15, 1.4e-4 * 5 + 1.4e-5, "3")]
        [InlineData("UncertaintyOfFluke5520A", MeasurementFunction.GenerateVoltageAc, 9, 1020, 1e-5, 3.1e-4 * 9 + 7e-3, "3")]
        [InlineData("UncertaintyOfFluke5502A", MeasurementFunction.GenerateVoltageDc, 100, 320, 1e-8, 4.3e-4 * 100 + 1.8e-6, "2")]
        // Named instruments: % of reading plus a share of the resolution (digits).
        [InlineData("UncertaintyOfCalmetC101", MeasurementFunction.GenerateVoltageAc, 0.05, 0.1, 0.03e-3, 0.004 * 0.05 + 0.5 * 0.03e-3, "2")]
        [InlineData("UncertaintyOfCalmetC101", MeasurementFunction.GenerateVoltageAc, 0.1, 0.1, 0.03e-3, 0.004 * 0.1 + 0.5 * 0.03e-3, "2")]
        [InlineData("UncertaintyOfCalmetC101", MeasurementFunction.GenerateCurrentDc, 5, 12, 300e-6, 0.003 * 5 + 0.05 * 300e-6, "2")]
        [InlineData("UncertaintyOfCalmetC101", MeasurementFunction.GenerateFrequency, 50e3, 60e3, 0.01, 1e-4 * 50e3 + 0.01, "2")]
        [InlineData("UncertaintyFluke8845", MeasurementFunction.MeasureCurrentAc, 1.0, 2, 100e-9, 0.002 * 1 + 0.5 * 100e-9 + 0.0055 * 1, "3")]
        [InlineData("UncertaintyFluke8845", MeasurementFunction.MeasureResistance, 1000, 2e3, 1e-3, 0.0005 * 1000 + 0.2 * 1e-3, "3")]
        [InlineData("UncertaintyFluke8845", MeasurementFunction.MeasureFrequency, 1000, 2e3, 10e-3, 1e-4 * 1000 + 0.5 * 10e-3 + 0.0055 * 1000, "3")]
        [InlineData("UncertaintyGwinstekGDM9061", MeasurementFunction.MeasureCurrentDc, 0.18, 0.2, 10e-9, 0.002 * 0.18 + 0.1 * 10e-9, "3")]
        [InlineData("UncertaintyGwinstekGDM9061", MeasurementFunction.MeasureVoltageAc, 100, 200, 10e-3, 0.012 * 100 + 0.3 * 10e-3 + 0.0006 * 100, "3")]
        [InlineData("UncertaintyGwinstekGDM9061", MeasurementFunction.MeasureResistance, 1e6, 2e6, 100, 0.003 * 1e6 + 0.16 * 100, "3")]
        [InlineData("UncertaintyGwinstekGDM9061", MeasurementFunction.MeasureFrequency, 1000, 2e3, 10e-3, 0.0015 * 1000 + 0.1 * 10e-3, "3")]
        // Meters of the device parts.
        [InlineData("UncertaintySiglentSDM3065X", MeasurementFunction.MeasureVoltageDc, 10, 22, 1e-5, 0.003 + 0.008 + 0.0044, "3")]
        // A reversed DC reading takes the error of its magnitude.
        [InlineData("UncertaintySiglentSDM3065X", MeasurementFunction.MeasureVoltageDc, -10, 22, 1e-5, 0.003 + 0.008 + 0.0044, "3")]
        [InlineData("UncertaintySiglentSDM3065X", MeasurementFunction.MeasureCurrentDc, -1, 2.2, 1e-6, 0.0006 + 0.0007 + 0.00044, "3")]
        [InlineData("UncertaintyMMR650", MeasurementFunction.MeasureResistance, 10000, 30000, 1, 100 + 0.02 * 30000, "3")]
        [InlineData("UncertaintyMRU200", MeasurementFunction.MeasureHardClampsCurrentAc, 5, 200, 1e-5, 5 * 0.02 + 4 * 1e-5, "3")]
        [InlineData("UncertaintyMIC2ObvoLix", MeasurementFunction.MeasureIsulationResistance, 500000, double.NaN, 1000, 0.03 * 500000 + 8 * 1000, "3")]
        [InlineData("UncertaintyMIC5050", MeasurementFunction.UnknowFunction, 10, 20, 0.05, 10 * 0.02 + 0.05 * 0.2, "3")]
        [InlineData("UncertaintyPAT820", MeasurementFunction.MeasureRe_200mA, 100, 299, 6e8, 0.2, "3")]
        // A reading inside the first row's band takes that row: 0.1 Ohm at 10 A, 0.1 of Ipe, 10 of the clamp RCD currents.
        [InlineData("UncertaintyPAT820", MeasurementFunction.MeasureRe_10A, 0.1, 0.599, 535000, 0.0036, "3")]
        [InlineData("UncertaintyPAT86", MeasurementFunction.MeasureRe_10A, 0.1, 0.599, 535000, 0.0018, "3")]
        [InlineData("UncertaintyPAT820", MeasurementFunction.MeasureCurrentIpe, 0.1, 0.1555, 1e7, 0.21, "3")]
        [InlineData("UncertaintyPAT86", MeasurementFunction.MeasureCurrentIpe, 0.1, 0.155, 1e7, 0.061, "3")]
        [InlineData("UncertaintyPAT820", MeasurementFunction.MeasureCurrentIDeltaClamps, 10, 19, 1e6, 0.021, "3")]
        [InlineData("UncertaintyPAT86", MeasurementFunction.MeasureCurrentIDeltaClamps, 10, 19, 1e6, 0.041, "3")]
        [InlineData("UncertaintyPAT820", MeasurementFunction.MeasureCurrentIDeltaWithClamps, 10, 19, 1e6, 0.021, "3")]
        [InlineData("UncertaintyPAT86", MeasurementFunction.MeasureCurrentIDeltaWithClamps, 10, 19, 1e6, 0.041, "3")]
        [InlineData("UncertaintyCMP1010", MeasurementFunction.MeasureVoltageDc, 0.3, double.NaN, 1e-4, 0.005 * 0.3 + 5 * 1e-4, "3")]
        [InlineData("UncertaintyCMP1010", MeasurementFunction.MeasureVoltageDc, -5, double.NaN, 1e-3, 5 * 0.015 + 2 * 1e-3, "3")]
        [InlineData("UncertaintyCMP1010", MeasurementFunction.MeasureHardClampsCurrentDC, -800, double.NaN, 1, 800 * 0.028 + 5 * 1, "3")]
        // Short-circuit current: the row is chosen by the loop resistance 230 / I = 10 Ohm.
        [InlineData("UncertaintyMPI520", MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPERCD, 23, 4, 100, 0.05 * 10 + 0.1, "3")]
        // 230 / 150 = 1.53 Ohm falls in the first resistance row; the figures come from the current.
        [InlineData("UncertaintyMPI525", MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P, 150, 200, 0.1, 2, "3")]
        // Loop resistance and reactance below 20 Ohm (below 12 in RCD mode) take the finer brackets of the impedance loop.
        [InlineData("UncertaintyMPI520", MeasurementFunction.MeasureResistanceLoopLN2P, 10, double.NaN, double.NaN, 0.05 * 10 + 0.1, "3")]
        [InlineData("UncertaintyMPI520", MeasurementFunction.MeasureReactanceLoopLPERCD, 1, double.NaN, double.NaN, 0.05 * 1 + 0.01, "3")]
        // Earth resistance reads to 0.01 up to 199.99 Ohm and to 0.1 up to 999.9 Ohm.
        [InlineData("UncertaintyMPI525", MeasurementFunction.MeasureRe4p, 50, 2000, 0.01, 0.5, "3")]
        [InlineData("UncertaintyMPI525", MeasurementFunction.MeasureRe3p, 500, 2000, 0.1, 0.1, "3")]
        // AC voltage up to 300 V takes the row the other voltage functions give that band.
        [InlineData("UncertaintyMPI530", MeasurementFunction.MeasureVoltageAc, 230, 10, 0.001, 0.2, "3")]
        [InlineData("UncertaintyMPI506", MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPERCD, 23, 40, 0.1, 0.03 * 10 + 0.05, "3")]
        [InlineData("UncertaintyMZC304", MeasurementFunction.MeasureVoltageAc, 230, double.NaN, 0.1, 230 * 0.025, "3")]
        [InlineData("UncertaintyMZC304", MeasurementFunction.MeasureFrequency, 50, double.NaN, 1e-4, 50 * 0.05, "3")]
        [InlineData("UncertaintyMZC320S", MeasurementFunction.MeasureVoltageAc, 230, double.NaN, 0.01, 230 * 0.015 + 0.05, "3")]
        [InlineData("UncertaintyPVM1020", MeasurementFunction.MeasureResistance, 500, 2000, 0.1, 0.01 * 500 + 0.03, "3")]
        [InlineData("UncertaintyPVM1530", MeasurementFunction.MeasurePower, 1200, 2000, 0.1, 0.025 * 1200 + 0.05, "3")]
        [InlineData("UncertaintyPQM700", MeasurementFunction.MeasureVoltageAcPq, 300, 400, 0.01, 300 * 0.004 + 0.2, "3")]
        // A few amperes on the hard clamp: 3 % of the reading.
        [InlineData("UncertaintyPVM1020", MeasurementFunction.MeasureHardClampsCurrentAc, 10, 100, 0.075, 0.03 * 10, "3")]
        // The lowest earth resistance range reads to 0.01, a tenth of the next range's 0.1.
        [InlineData("UncertaintyEVSE100", MeasurementFunction.MeasureRe3p, 50, 100, 0.01, 0.3, "3")]
        [InlineData("UncertaintyCMP1015PV", MeasurementFunction.MeasureVoltageAc, 230, double.NaN, 0.1, 230 * 0.012 + 5 * 0.1, "3")]
        [InlineData("UncertaintyMIC2511", MeasurementFunction.MeasureResistance, 50, double.NaN, 0.00001, 50 * 0.02 + 10 * 0.00001, "3")]
        [InlineData("UncertaintyCMM11", MeasurementFunction.MeasureCapacity, 10e-9, double.NaN, 10e-12, 10e-9 * 0.05 + 35 * 10e-12, "3")]
        // A reversed DC voltage is placed by its magnitude.
        [InlineData("UncertaintyCMP3000", MeasurementFunction.MeasureVoltageDc, -12, double.NaN, 1e-3, 12 * 0.001 + 4 * 1e-3, "3")]
        [InlineData("UncertaintyCMP2000", MeasurementFunction.MeasureResistance, 1000, double.NaN, 1, 1000 * 0.01 + 5 * 1, "3")]
        [InlineData("UncertaintyCMP402", MeasurementFunction.MeasureFrequency, 500, double.NaN, 0.1, 500 * 0.01 + 5 * 0.1, "3")]
        [InlineData("UncertaintyTPPDKW083", MeasurementFunction.GenerateResistance, 2, 3, 0.0001, 1e-4 + 6e-4, "-")]
        [InlineData("UncertaintyIRM1", MeasurementFunction.MeasureIrradiance, 0.5, 0.8, 0.0001, 0.08 * 0.5, "-")]
        // MIC10 continuity: 15 Ohm fits the 20 range, 50 Ohm the 200 range, 500 Ohm the 2000 range.
        [InlineData("UncertaintyMIC10", MeasurementFunction.MeasureContinousResistance, 15, 20, (double)0.01f, 0.3 + (double)(5 * 0.01f), "3")]
        [InlineData("UncertaintyMIC10", MeasurementFunction.MeasureContinousResistance, 50, 200, (double)0.001f, 1 + (double)(5 * 0.01f), "3")]
        [InlineData("UncertaintyMIC10", MeasurementFunction.MeasureContinousResistance, 500, 2000, (double)0.1f, 25 + (double)(10 * 0.01f), "3")]
        public void ReadingIsPlacedInItsRowAndItsUncertaintiesDerived(string table, MeasurementFunction function, double reading,
            double range, double resolution, double error, string sigmas)
        {
            var result = Table(table, function, reading);

            Assert.Equal(range, result.Range, 12);
            Assert.Equal(resolution, result.ResolutionOnRange, 15);
            Assert.Equal(error, result.IntrinsicError, 12);
            Assert.Equal(sigmas == "2" ? error / 2 : error / Math.Sqrt(3), result.SigmaWw, 12);
            Assert.Equal(sigmas == "-" ? double.NaN : resolution / (2 * Math.Sqrt(3)), result.SigmaWx, 15);
        }

        /// <param name="root3">The figure is (error + resolution) / √3; else it is the expected value as written.</param>
        [Theory]
        // A small reading takes the tightest range, not a wider row listed before it.
        [InlineData("calculateVoltageAverage", 0.2, 0.2 * 0.02 + 2 * 0.001, false)]
        [InlineData("calculateIsolationConductivity", 10, 10 * 0.05 + 5 * 0.1, false)]
        [InlineData("GetDf", 5, 5 * 0.02 + 3 * 0.01 + 0.01, true)]
        [InlineData("GetSs", 0.05, 0.05 * 0.08 + 5 * 0.0001 + 0.0001, true)]
        [InlineData("Energymeter", 0.005, 0.00999 / 0.00001 * (0.005 * 0.05 + 5 * 0.00001) / 2, false)]
        [InlineData("Correlation", 10, 19.99 / 0.01 * (10 * 0.01 + 2 * 0.01) / 2, false)]
        // A reversed DC reading takes the error of its magnitude, in the row of its magnitude.
        [InlineData("PqMboxUncertaintyAcDcVoltage", -230, 230 * 2.0 / 100 + 230 * 0.1 / 100 + 1e-4, false)]
        [InlineData("MK5UncertaintyOfVoltageDC", -230, 230 * 2.0 / 100 + 230 * 0.1 / 100 + 1e-4 + 1e-4, false)]
        [InlineData("PQMUncertaintyOfVoltageAcDcVoltage", -230, 230 * 2.0 / 100 + 1e-4, false)]
        [InlineData("UncertaintyOfPqMboxCurrentMeasurementDC", -500, 500 * 2.0 / 100 + 1e-4, false)]
        public void SingleFigureTablePlacesTheReadingInItsRange(string table, double reading, double expected, bool root3)
        {
            var figure = (double)typeof(UncertaintyOfMeasurement).GetMethod(table).Invoke(null, new object[] { reading });

            Assert.Equal(root3 ? expected / Math.Sqrt(3) : expected, figure, 12);
        }

        [Theory]
        [InlineData("UncertaintyMMR640", MeasurementFunction.MeasureVoltageDc, 1.0, typeof(NotImplementedException))]
        [InlineData("UncertaintyOfCalmetC101", MeasurementFunction.MeasureVoltageDc, 1.0, typeof(NotImplementedException))]
        [InlineData("UncertaintyFluke8845", MeasurementFunction.GenerateVoltageDc, 1.0, typeof(NotImplementedException))]
        [InlineData("UncertaintyGwinstekGDM9061", MeasurementFunction.MeasureCapacity, 1.0, typeof(NotImplementedException))]
        [InlineData("UncertaintyMIC5050", MeasurementFunction.MeasureVoltageAc, 1.0, typeof(NotImplementedException))]
        // A reading in no row of a function the table has.
        [InlineData("UncertaintyOfCalmetC300", MeasurementFunction.GenerateVoltageAc, 0.59995, typeof(InvalidOperationException))]
        [InlineData("UncertaintyFluke8845", MeasurementFunction.MeasureResistance, 200e6, typeof(InvalidOperationException))]
        [InlineData("UncertaintyGwinstekGDM9061", MeasurementFunction.MeasureCurrentDc, 18e3, typeof(InvalidOperationException))]
        [InlineData("UncertaintyOfCalmetC101", MeasurementFunction.GenerateVoltageAc, 0, typeof(InvalidOperationException))]
        public void FunctionOrReadingATableLacksThrows(string table, MeasurementFunction function, double reading, Type expected)
        {
            Assert.IsType(expected, Record.Exception(() => Table(table, function, reading)));
        }

        // The MK5 term of the clamp table is placed by the current: 500 A falls in its 600 row.
        [Fact]
        public void ClampCurrentTakesTheMK5RowOfItsReading()
        {
            var result = UncertaintyOfMeasurement.Pqm(500, Telbetor.Devices.ClampMeter.Measure.Type.TrueRms_AcDc_A, MeasurementFunction.A_AC);

            Assert.Equal(1200 / 1e-4 * 2 * (0.02 + 1e-4) / 2, result, 6);
        }

        // The analyzer's Error is a percent, the same for any reading of its row, and ErrorUnit is
        // that percent of the reading.
        [Theory]
        [InlineData("PqmUncertaintyCalc", MeasurementFunction.ACovertageTRmsRangeUnder1500, 1000, 0.5 + 0.1 / 69.0)]
        [InlineData("PqmUncertaintyCalc", MeasurementFunction.ANominalCurrentTRmsRange10mVPerA, 5, 1 + 0.1 / 69.0 + 0.2 / 69.0 / 128.0)]
        [InlineData("PqmUncertaintyCalc", MeasurementFunction.ACNominalCurrentTRmsRangeUnder800, 500, 10)]
        [InlineData("PqmUncertaintyCalcForClampsIT25M", MeasurementFunction.ACNominalCurrentTRmsRangeUnder100, 50, 10)]
        public void PqmErrorIsAPercentOfTheReading(string calc, MeasurementFunction function, double reading, double percent)
        {
            var result = ((double, double, double))typeof(UncertaintyOfMeasurement).GetMethod(calc).Invoke(null, new object[] { function, reading });

            Assert.Equal(percent, result.Item2, 12);
            Assert.Equal(percent / 100 * reading, result.Item3, 12);
        }

        // The CC-65 clamp box reads current to 2 % of the reading in every row, a reversed DC
        // current by its magnitude.
        [Theory]
        [InlineData(50, 1e-5)]
        [InlineData(-1180, 1e-4)]
        public void ClampBoxCurrentIsTwoPercentOfItsReading(double reading, double resolution)
        {
            Assert.Equal(Math.Abs(reading) * 2.0 / 100 + resolution, UncertaintyOfMeasurement.PqmUncertaintyForClampCurrent(MeasurementFunction.DCAmperes, reading), 12);
        }

        // The first row that holds the reading wins, so the narrowest band must come first.
        [Fact]
        public void MdsDcVoltageTakesItsNarrowestBand()
        {
            var point = UncertaintyOfMeasurement.Mds(UncertaintyOfMeasurement.MainDeviceSerie.MDS_30, UncertaintyOfMeasurement.Mode.VoltageDC, 10);

            Assert.Equal(0.01, point.Resolution, 15);
            Assert.Equal(10 * 0.015 + 0.03, point.Error, 12);
        }

        // 500 Ohm falls in the 1000 row: 0.01 % of the reading, 0.001 % of the range, two counts of 0.001.
        [Fact]
        public void ResistanceOf500OhmTakesThe1000Row()
        {
            Assert.Equal(500 * 0.01 / 100 + 0.00001 * 1000 + 2 * 0.001, UncertaintyOfMeasurement.GetResistanceResolution(0, 500), 12);
        }
    }
}
