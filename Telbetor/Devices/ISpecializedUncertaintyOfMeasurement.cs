/*
 * Declares one uncertainty calculation per test, each returning a double. Most take the nominal
 * value of a reference source, such as a resistance decade or a calibrator, with that source's
 * UncertaintyOfMeasurementResult and a result for the calibration meter. Every method except
 * UncertanityTypeA also takes a MeasurementFunction. UncertanityTypeA reduces a list of repeated
 * results to a double of the kind that the uncertanityTypeA parameters of several methods accept.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using System.Collections.Generic;

namespace Telbetor.Devices
{
    public interface ISpecializedUncertaintyOfMeasurement
    {
        /// <summary>
        /// First of three loop calculations with the same parameters, including the inductor flag,
        /// so the same arguments can be passed to each of them.
        /// </summary>
        double UncertaintyLoopImpedance(double resistanceDecade,
            UncertaintyOfMeasurementResult uncertaintyResistanceDecade,
            UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            bool inductor,
            MeasurementFunction measurementFunction);

        double UncertaintyLoopResistance(double resistanceDecade,
            UncertaintyOfMeasurementResult uncertaintyResistanceDecade,
            UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            bool inductor,
            MeasurementFunction measurementFunction);

        double UncertaintyLoopReactance(double resistanceDecade,
            UncertaintyOfMeasurementResult uncertaintyResistanceDecade,
            UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            bool inductor,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Needs no decade value or decade uncertainty, only the meter result and the function.
        /// </summary>
        double UncertaintyLowLoopImpedance(UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Adds a Type A term, so a value from UncertanityTypeA can be passed in alongside the
        /// decade and meter results.
        /// </summary>
        double UncertaintyEarthResistance(double resistanceDecade,
            double uncertanityTypeA,
            UncertaintyOfMeasurementResult uncertaintyResistanceDecade,
           UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Takes the electrode resistance directly and no decade uncertainty.
        /// </summary>
        double UncertaintyEarthResistanceElectrode(double electrodeResistance,
            UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Based on the decade like the earth resistance case, but without a Type A term.
        /// </summary>
        double UncertaintySoilResistivity(double resistanceDecade,
            UncertaintyOfMeasurementResult uncertaintyResistanceDecade,
            UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Decade plus a Type A term, in the same parameter order as UncertaintyEarthResistance.
        /// </summary>
        double UncertaintyResistanceContinuous(double resistanceDecade,
           double uncertanityTypeA,
           UncertaintyOfMeasurementResult uncertaintyResistanceDecade,
          UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Uses a multimeter voltage and its uncertainty; no meter resolution result is passed.
        /// </summary>
        double UncertaintyEfficiencyInverter(double voltageMultimeter,
            UncertaintyOfMeasurementResult uncertaintyVoltageMultimeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Same five-parameter shape as the loop calculations, inductor flag included.
        /// </summary>
        double UncertaintyProspectiveShortCircuitCurrentLoop(double resistanceDecade,
            UncertaintyOfMeasurementResult uncertaintyResistanceDecade,
            UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            bool inductor,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// The parameter order differs from the loop methods: the inductor flag comes second,
        /// before the calibrator's uncertainty, not after the meter's.
        /// </summary>
        double UncertaintyClampsCurrent(double currentCalibrator,
              bool inductor,
              UncertaintyOfMeasurementResult uncertaintyCurrentCalibrator,
            UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Pairs the frequency calibrator's value and uncertainty with a meter result that is not
        /// named for resolution.
        /// </summary>
        double UncertaintyFreqency(double frequencyCalibrator,
            UncertaintyOfMeasurementResult uncertaintyFreqencyCalibrator,
           UncertaintyOfMeasurementResult uncertaintyCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Takes a Type A term in place of a nominal value, followed by the source and meter
        /// results.
        /// </summary>
        double UncertaintyVoltage(double uncertanityTypeA,
           UncertaintyOfMeasurementResult uncertaintyFreqencyCalibrator,
          UncertaintyOfMeasurementResult uncertaintyCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Pairs the nominal Ers time and its uncertainty with the meter result.
        /// </summary>
        double UncertaintyRCDBreakTime(double nominalTimeErs,
            UncertaintyOfMeasurementResult uncertaintyErs,
            UncertaintyOfMeasurementResult uncertaintyCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Same parameters as the inverter efficiency case: a multimeter voltage and its
        /// uncertainty.
        /// </summary>
        double UncertaintyRCDCurrentInfliction(double voltageMultimeter,
            UncertaintyOfMeasurementResult uncertaintyVoltageMultimeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Same five-parameter order as UncertaintyEarthResistance, with the Type A term second.
        /// </summary>
        double UncertaintyReRCDGroundResistance(double resistanceDecade,
            double uncertanityTypeA,
            UncertaintyOfMeasurementResult uncertaintyResistanceDecade,
           UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Takes a nominal current before the decade value, then the decade and meter results, and
        /// no Type A term.
        /// </summary>
        double UncertaintyTouchVoltage(double nominalCurrent, double resistanceDecade,
            UncertaintyOfMeasurementResult uncertaintyResistanceDecade,
           UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// The bool connector2500 comes first; the rest follow the order of the decade plus Type A
        /// methods.
        /// </summary>
        double UncertaintyIsulationResistance(bool connector2500, 
            double resistanceDecade,
            double uncertanityTypeA,
            UncertaintyOfMeasurementResult uncertaintyResistanceDecade,
          UncertaintyOfMeasurementResult uncertaintyResolutionCalibrationMeter,
            MeasurementFunction measurementFunction);

        /// <summary>
        /// Given repeated results, returns their Type A uncertainty, the statistical part taken
        /// from the spread of repeated readings.
        /// </summary>
        double UncertanityTypeA(List<double> results);
    }
}
