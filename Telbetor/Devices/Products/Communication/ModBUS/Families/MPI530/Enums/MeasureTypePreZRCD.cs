/*
 * Check choice for the Z/RCD pre-measurement; CheckLNPE is 3, the sum of CheckLN (1) and CheckLPE
 * (2).
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum MeasureTypePreZRCD : ushort
    {
        WithoutCheck = 0,
        CheckLN = 1,
        CheckLPE = 2,
        CheckLNPE = 3,
    }
}
