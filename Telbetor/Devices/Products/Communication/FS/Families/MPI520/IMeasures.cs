/*
 * Measurement operations for the MPI520: steering of routes and generators, integrator and ADC
 * measurements, battery, loop voltage, RBeep and RCont resistance, RCD, RISO, clamp and auto-iso
 * routines. Some return a result directly, while CheckTempLoop, RpeLoop, RisoCurrent and
 * SteeringAutoIso hand back values through out parameters.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520;

public interface IMeasures
{
    void SterringMeasureChannel(RouteEnum routeID, RangesPaletteEnum rangesID, byte range);
    /// <summary>
    /// mode takes IntegrationModeEnum, CALK or CALK_100MS, and coeffID is a ushort wide enough for
    /// any CalibrationCoefficientID value up to COEF_END at 0xFFFF.
    /// </summary>
    double MeasureIntegrator(IntegrationModeEnum mode, byte count, ushort time, byte calibrate, ushort coeffID);
    void SterringGeneratorRe(ReGenerationModesEnum mode);
    double MeasureIntegratorRe(ReIntegrationModeEnum mode);
    RmsAvgResult MeasureADS7822(ushort samplesNum, uint samplesInterval, byte count);
    double MeasureBattery();
    LoopVoltageMeasurementResult MeasureVoltageLoop(LoopRouteSetEnum LNRoute, byte generate, ushort delayms);
    /// <summary>
    /// RBeepRContSettingEnum lives in the enclosing FS namespace, which C# resolves from this
    /// nested namespace without a using directive.
    /// </summary>
    RBeepRContResistanceMeasurementResult MeasureRBeepRContResistance(RBeepRContSettingEnum setting);
    void RcdGeneratorCalibration(SignalType signalType, byte shunt, uint amplitude, uint offset, uint count);
    void MeasureComfirmation();
    double RcdRe(byte shunt, byte range, float current);
    void CheckTempLoop(out ushort temperatureZ, out ushort temperatureRCD);
    void RpeLoop(LoopRouteSetEnum lnroute, byte range, byte shunt, uint current, byte cycleCount, byte intCycleCount, out int up);
    void RisoDAC(ushort dacValue, byte range);
    void RisoUHV(ushort dacValue, byte range);
    double GetMeasureResult();
    void RisoCurrent(byte range, out double voltage, out double current);
    double CurrentClamps(byte range);
    void SteeringAutoIso(ushort current, out ushort converterResult);
}
