/*
 * Declares coefficient memory operations: load a float by name and register, write one by name,
 * and resolve a name to a ushort location, with a Try variant.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;

namespace Telbetor.Devices.Products.Communication.ModBUS.Interfaces;

public interface IModBusCoefficientMemoryOperation
{
	float LoadCoefficient(string coefficientName, MPI530Registers coefficientAddress);
	void WriteCoefficient(string parameterName, float coefficientValue);
	ushort GetMemoryLocation(string parameterName);
	bool TryGetMemoryLocation(string parameterName, out ushort location);
}
