/*
 * Records whether phases L1, L2 and L3 are present and whether the phase sequence is correct.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class PhaseSequenceContainer
    {
        public PhaseSequenceContainer()
        {
            L1Presence = false;
            L2Presence = false;
            L3Presence = false;
            // Every flag starts false, so an instance nobody has filled in never reports a correct
            // sequence.
            PhaseSequenceCorrect = false;
        }

         public bool L1Presence { get; set; }

         public bool L2Presence { get; set; }

         public bool L3Presence { get; set; }

         public bool PhaseSequenceCorrect { get; set; }
    }
} 
