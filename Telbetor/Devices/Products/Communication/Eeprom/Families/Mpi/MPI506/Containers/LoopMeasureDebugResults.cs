/*
 * Holds five float values from a loop measurement for debugging; each is settable and defaults to
 * zero.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers
{
    public class LoopMeasureDebugResults
    {
        public float U1 { get; set; }
        public float U2 { get; set; }
        public float U2p { get; set; }
        public float T1 { get; set; }
        public float T2 { get; set; }

    }
}
