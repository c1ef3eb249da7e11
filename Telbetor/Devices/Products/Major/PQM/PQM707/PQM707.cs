/*
 * Exposes the PQM707 meter to the rest of the program through a set of device interfaces, with
 * almost every member forwarding to the Realizer inherited from Product<PQM707SerialController>.
 * Discovery, PIN entry, calibration, coefficient memory, configuration points, phase and harmonic
 * reads and status all pass straight through. The wrapper keeps no state of its own; even
 * VirtualModule lives on the realizer. Only GetMeasure and the three-argument
 * SetConfigurationPoint do work here. GetMeasure reduces one full phase read to a single phase's
 * values, and SetConfigurationPoint does a read-modify-write of configuration point 1. Uncertainty
 * is the one result computed without the realizer, by a static helper.
 */
using System;
using System.Collections.Generic;
using Telbetor.ComponentModel;
using Telbetor.Devices;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.PQM;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM707;
using Telbetor.Devices.Products.Communication.PQM.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.Devices.Products.Major.PQM.Virtual;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices.Products.Major.PQM.PQM707
{
	/// <summary>
	/// Обертка над прибором
	/// </summary>
	[ComponentDataStoragePlace("PQM707")]
	public class PQM707 : Product<PQM707SerialController>,
		IDiscoverableDeviceController,
		IAuthorisation,
		ICoefficientMemoryOperation,
		ICalibrationOperation,
		IMeasurementOperation,
		IAccessories,
		IOutPuts,
		Communication.PQM.Interfaces.IStatus,
		IUncertaintyOfMeasurement,
		IVirtualableModule,
		IAccess,
		IUpdateProcess
	{
		/// <summary>
		/// Stored on the realizer, not in this wrapper, so reading it back returns whatever the
		/// realizer currently holds.
		/// </summary>
		public bool VirtualModule
		{
			set { Realizer.VirtualModule = value; }
			get { return Realizer.VirtualModule; }
		}

		/// <summary>
		/// Fixed DeviceSystemId for this class; the PQM750 wrapper returns 142 instead.
		/// </summary>
		public override int DeviceSystemId
		{
			get { return 48; }
		}

		public override string Name
		{
			get { return Resources.PQM707; }
		}

		public decimal UpdateProgress
		{
			get { throw new NotImplementedException(); }
		}

		public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
		{
			return Realizer.ObtainDeviceDiscoveryParameters();
		}

		public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
		{ 
			return Realizer.ObtainDeviceDiscoveryParametersInBackground();
		}

		public string ObtainDeviceName()
		{
			return Realizer.ObtainDeviceName();
		}

		/// <summary>
		/// Sends a fixed three-byte PIN, while the PQM750 default is eight bytes, so the default is
		/// not shared between the two models.
		/// </summary>
		public void EnterDefaultPin()
		{
			Realizer.EnterPin(new byte[] { 0x30, 0x30, 0x30 });
		}

		public void EnterPin(byte[] pinNumber)
		{
			Realizer.EnterPin(pinNumber);
		}

		public void EnterCalibration()
		{
			Realizer.EnterCalibration();
		}

		public void CloseConnection()
		{
			Realizer.CloseConnection();
		}

		public void RestartConnection()
		{
		}

		public byte[] LoadCoefficients()
		{
			return Realizer.LoadCoefficients();
		}

		public void WriteCoefficients(byte[] coefficients)
		{
			Realizer.WriteCoefficients(coefficients);
		}

		public ushort GetMemoryLocation(string parameterName)
		{
			return Realizer.GetMemoryLocation(parameterName);
		}

		public bool TryGetMemoryLocation(string parameterName, out ushort location)
		{
			return Realizer.TryGetMemoryLocation(parameterName, out location);
		}

		public void SetCalibrationChannel(CalibrationChannelDecoder calibrationChannelDecoder)
		{
			Realizer.SetCalibrationChannel(calibrationChannelDecoder);
		}

		public float MeasureCalibrationParameter(MeasureChannelEnum measureChannel)
		{
			return Realizer.MeasureCalibrationParameter(measureChannel);
		}

		/// <summary>
		/// Builds a new list from every value of MeasureChannelEnum, in the order Enum.GetValues
		/// returns them (ascending underlying value). Callers may change the list without affecting
		/// later calls, and nothing here filters by what the device supports.
		/// </summary>
		public List<MeasureChannelEnum> GetListMeasureChannels()
		{
			List<MeasureChannelEnum> measureChannelList = new List<MeasureChannelEnum>();
			foreach (MeasureChannelEnum chanel in Enum.GetValues(typeof(MeasureChannelEnum)))
			{
				measureChannelList.Add(chanel);
			}
			return measureChannelList;
		}

		/// <summary>
		/// Always true for this model; no device query is made.
		/// </summary>
		public bool ExistsPpSupplyType()
		{
			return true;
		}
		
		public void ControlRegistrationState(byte pointNumber, RegistrationStateEnum state)
		{
		}

		/// <summary>
		/// Reads L1, L2, L3, N and the total in one device call, then copies only the requested
		/// phase's values. Frequency comes from the total block whatever phase is asked for, and KI
		/// is left as NaN.
		/// </summary>
		public PQMMeasurementResult GetMeasure(PhaseConnectorsEnum phaseConnectors)
		{
			var result = new PQMMeasurementResult();
			var measurement = Realizer.ReadPhases(true, true, true, true, true);
			result.Frequency = measurement.Total.F;
			result.KI = float.NaN;

			// LNPe takes the N block, and K and KU both receive the same Kfactor. Any other enum
			// value throws, but only after the device read has already happened.
			switch (phaseConnectors)
			{
				case PhaseConnectorsEnum.L1:
					result.Urms = measurement.L1.Urms;
					result.Udc = measurement.L1.Udc;
					result.Irms = measurement.L1.Irms;
					result.K = measurement.L1.Kfactor;
					result.KU = measurement.L1.Kfactor;
					break;
				case PhaseConnectorsEnum.L2:
					result.Urms = measurement.L2.Urms;
					result.Udc = measurement.L2.Udc;
					result.Irms = measurement.L2.Irms;
					result.K = measurement.L2.Kfactor;
					result.KU = measurement.L2.Kfactor;
					break;
				case PhaseConnectorsEnum.L3:
					result.Urms = measurement.L3.Urms;
					result.Udc = measurement.L3.Udc;
					result.Irms = measurement.L3.Irms;
					result.K = measurement.L3.Kfactor;
					result.KU = measurement.L3.Kfactor;
					break;
				case PhaseConnectorsEnum.LNPe:
					result.Urms = measurement.N.Urms;
					result.Udc = measurement.N.Udc;
					result.Irms = measurement.N.Irms;
					result.K = measurement.N.Kfactor;
					result.KU = measurement.N.Kfactor;
					break;
				default:
					throw new ArgumentOutOfRangeException("Argument out of range PQM PhaseConnectorsEnum.");
			}
			return result;
		}

		public ConfigurationPoint GetConfigurationPoint(byte pointNumber)
		{
			return Realizer.GetConfigurationPoint(pointNumber);
		}

		public void SetConfigurationPoint(ConfigurationPoint configurationPoint)
		{
			Realizer.SetConfigurationPoint(configurationPoint);
		}

		/// <summary>
		/// This is a read-modify-write of point 1. Fetching the current point first means every
		/// field not assigned below is written back exactly as it was read.
		/// </summary>
		public void SetConfigurationPoint(float un, FrequencyTypeEnum frequency, ClampsTypeEnum clampsType)
		{	
			ConfigurationPoint point = Realizer.GetConfigurationPoint(1);
			point.Voltage = un;
			point.PointNumber = 1;
			// Forces a wye-with-neutral mains type with the N-PE voltage flag set, and gives all
			// four current inputs (I1, I2, I3, IN) the same clamp type.
			point.MainsType = Communication.PQM.Enums.Mains.WyeN;
			point.VoltageNPe = true;
			point.Frequency = frequency;
			point.ClampsTypeI1 = clampsType;
			point.ClampsTypeI2 = clampsType;
			point.ClampsTypeI3 = clampsType;
			point.ClampsTypeIN = clampsType;
			Realizer.SetConfigurationPoint(point);
		}

		/// <summary>
		/// Only harmAmpI and harmAmpU pass through; the other seven flags are sent as false
		/// whatever the caller gives, so only amplitude data is requested. Unlike the PQM750
		/// wrapper, harmonicCount is forwarded unchanged.
		/// </summary>
		public ReadHarmonicsResult ReadHarmonics(PhaseConnectorsEnum phase, HarmonicCountEnum harmonicCount, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
		{
			return Realizer.ReadHarmonics(phase, harmonicCount, false, false, false, false, false, false, false, harmAmpI, harmAmpU);
		}

		public ReadPhasesResult ReadPhases(bool isPhaseL1, bool isPhaseL2, bool isPhaseL3, bool isPhaseN, bool isPhaseTotal)
		{
			return Realizer.ReadPhases(isPhaseL1, isPhaseL2, isPhaseL3, isPhaseN, isPhaseTotal);
		}

		/// <summary>
		/// Forwards to the realizer's SetFakeValue; the PqmFakeData selector chooses which value
		/// receives the given number.
		/// </summary>
		public void SetPhases(PqmFakeData fake, float value)
		{
			Realizer.SetFakeValue(fake, value);
		}

		public ReadAccessoriesResult ReadAccessories()
		{
			return Realizer.ReadAccessories();
		}

		public void SetOutputPqToOutputMeter(bool state)
		{
			
		}

		public Status GetStatus()
		{
			return Realizer.GetStatus();
		}

		/// <summary>
		/// Computed locally by the PQM707 method of the static UncertaintyOfMeasurement helper from
		/// the value and function, with no device communication.
		/// </summary>
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			return UncertaintyOfMeasurement.UncertaintyPQM707(measurmentValue, measurementFunction);
		}

		#region IAccess
		/// <summary>
		/// Посытка установить соединение
		/// </summary>
		public bool Open()
		{
			// Acts on the realizer's SerialPort object rather than on a realizer method; the
			// returned bool is that port's own result, as is the case for Close below.
			return Realizer.SerialPort.Open();
		}

		/// <summary>
		/// Попытка закрыть соединение
		/// </summary>
		public bool Close()
		{
			return Realizer.SerialPort.Close();
		}

		public bool InitializeSerialPort()
		{
			return Realizer.InitializeSerialPort();
		}

		public void EnterUserMode()
		{
			throw new NotImplementedException();
		}

		public bool CheckCalibrationMode()
		{
			throw new NotImplementedException();
		}

		public bool CheckCheckingMode()
		{
			throw new NotImplementedException();
		}
		#endregion

		public void UpdateProcess(string path)
		{
			
		}

		/// <summary>
		/// Always false, so this model never reports bootloader mode.
		/// </summary>
		public bool CheckBootloaderMode()
		{
			return false;
		}
	}
}
