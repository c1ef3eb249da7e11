/*
 * Four channel codes run 0x1 to 0x4, so the default value 0 matches no name.
 */
namespace Telbetor.Devices.Products.Major.MZC.MZC310S.Enums;
public enum VoltometerChannel
{
	U_I1I2 = 0x1,
	U_U2I2 = 0x2,
	Shunt = 0x3,
    U_U1U2_500V = 0x4
}
