/*
 * Mains system choice with two values: TN as 0 and IT_TT as 1.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum MainsType : int
    {
        TN = 0, // + "Selected LINE …"
        IT_TT = 1,
    }
}
