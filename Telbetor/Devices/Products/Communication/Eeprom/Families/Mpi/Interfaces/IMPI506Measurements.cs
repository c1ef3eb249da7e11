/*
 * Measurement calls for insulation, continuity, earth, loop, RCD and pre-measurement tests. Get
 * methods return a typed measure container, and Start methods return a Status.
 */
using Telbetor.Devices.Measurements.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Interfaces;

public interface IMPI506Measurements
{
  PreRisoMeasure GetPreRisoMeasure(double risoVoltage);
  RisoMeasure GetRisoMeasurement(double risoVolatege, ushort time);
  void GetAutoZero();
  RcontRbeepMeasure GetRcontMeasurement();
  
  ReMeasure GetRe3PMeasurement(double re3PVoltage);
  LoopMeasure GetLoopMeasurement(MeasurementPoints measurePoint);
  RcdTAMeasure GetRcdTaMeasurement(double rcdCurrnetInmA, double multiplier);
  RcdIAMeasure GetRcdIaMeasurement(double rcdCurrnetInmA, bool Ia);
  RcdReMeasure GetRcdReUbMeasurement(double rcdCurrnet);
  /// <summary>
  /// This takes the same voltage and time pair as GetRisoMeasurement but returns a Status instead
  /// of a measure.
  /// </summary>
  Status StartVoltageConverterMeasure(double risoVolatege, ushort time);
  PreUMeasure GetVoltagePremesaure();
  PreRbeepMeasure GetRbeepPremeasure();
  PrePhaseDirectionMeasure GetPhaseDirectionMeasurement();

  /// <summary>
  /// This Start call returns a Status, and frequency60Hz selects 60 Hz when true.
  /// </summary>
  Status StartRe3PMeasurement(double re3PVoltage, bool frequency60Hz);
  void ResetToIdle();
}
