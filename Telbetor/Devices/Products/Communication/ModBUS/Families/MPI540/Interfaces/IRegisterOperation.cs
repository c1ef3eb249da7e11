/*
 * Declares register reads and writes keyed by MPI530Registers addresses. Writes take a single
 * 16-bit word, a raw byte block, an address-to-value map, or a float or double value. Reads return
 * a float, a double, a table of doubles, or raw bytes for a given register count.
 */
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Interfaces;

public interface IRegisterOperation
{
	void WriteRegister(MPI530Registers registerAddress, ushort registerValue);
	void WriteRegisters(MPI530Registers registerAddress, byte[] registersValues);
	void WriteRegisters(Dictionary<MPI530Registers, double> registers);
	void WriteRegisterFloat(MPI530Registers registerAddress, float value);
	void WriteRegisterDouble(MPI530Registers registerAddress, double value);
	float ReadRegisterFloat(MPI530Registers registerAddress);
	double[] ReadRegisterTableDouble(MPI530Registers registerAddress, ushort tableSize);
	double ReadRegisterDouble(MPI530Registers registerAddress);
	byte[] ReadRegisters(MPI530Registers registerAddress, ushort registerCount);
}
