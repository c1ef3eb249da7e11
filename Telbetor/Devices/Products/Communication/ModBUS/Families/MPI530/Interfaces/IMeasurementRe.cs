/*
 * Re measurement contract. Three prepare variants take a MeasureFunctionCodeRe, and two of them
 * also take the generator frequency and voltage. The pre-measurement has its own prepare and
 * getter, using a ModePreRe with voltage and current ranges. A current clamp correction factor is
 * set and read as a double, alongside a check of whether the user may correct it.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IMeasurementRe
    {
        ReMeasureValuesContainer GetReMeasure();
        bool IsCurrentClampCorrectableByUser();
        void SetCurrentClampsCorrection(double currentClampsCorrection);
        double GetCurrentClampsCorrection();
        void PrepareReMeasure(MeasureFunctionCodeRe functionCode, GeneratorFrequencyRe generatorFrequency, double generatorVoltage);
        void PrepareReCalibrationClampsMeasure(MeasureFunctionCodeRe functionCode);
        void PrepareReOutputVoltageMeasure(MeasureFunctionCodeRe functionCode, GeneratorFrequencyRe generatorFrequency, double generatorVoltage);
        void PrepareMeasurePreRe(ModePreRe measureMode, double rangeVoltage, double rangeCurrent);
        PreReResult GetMeasurePreRe();
    }
}
