/*
 * Holds a single readiness flag, which stays false until a caller sets IsReady.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class PreRisoValuesContainer
    {
        public PreRisoValuesContainer()
        {
            IsReady = false;
        }

        public bool IsReady { get; set; }
    }
} 
