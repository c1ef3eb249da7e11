/*
 * Sets up the MPIMP1 pattern serial controller with visible settings left undefined and every
 * Coefficients member registered as a named memory location.
 */
using System;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums;

namespace Telbetor.Devices.Products.Major.MPI.MPIMP1
{
	public abstract class MPIMP1PatternSerialController<TSerialPortComunnication, TFrameBuilder> : MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder> where TSerialPortComunnication : MPIMP1SerialPortCommunication<TFrameBuilder>, new() where TFrameBuilder : MPIMP1FrameBuilder, new()
	{
		public MPIMP1PatternSerialController()
		{
			base.ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;

			// Maps each enum member's name to its numeric value cast to ushort, so a member valued
			// 5 is stored under its own name with address 5.
			foreach (Coefficients memLocation in typeof(Coefficients).GetEnumValues())
			{
				base.DeviceParameterMemoryLocation.Add(Enum.GetName(typeof(Coefficients), memLocation), (ushort)memLocation);
			}
		}
	}
}
