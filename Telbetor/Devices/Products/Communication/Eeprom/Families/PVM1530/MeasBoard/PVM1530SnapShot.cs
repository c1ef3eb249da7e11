/*
 * Turns a raw snapshot byte array into entries. The structure version is taken from the first
 * byte, its field definitions are looked up, and both are handed to the base class's ParseData.
 * Only version 1 has a definition here.
 */
using Telbetor.Devices.ElvaLix.Containers.SnapShot;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard.SnapShotStructures;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard
{
    public class PVM1530SnapShot : SnapShot
    {
        public override List<SnapShotDataEntry> ParseResultFrame(byte[] resultFrame)
        {
            // The first byte of the frame selects the layout. An empty array throws
            // IndexOutOfRangeException at this step.
            SnapShotStructureVersionsEnum ssStructVersion = (SnapShotStructureVersionsEnum)resultFrame[0];
            List<SnapShotFieldDefinitionHelper> ssStructure = GetSnapShotStructureDefinition(ssStructVersion);
            // The number of fields in the chosen definition is passed as the field count to
            // ParseData.
            return ParseData(ssStructure, resultFrame, ssStructure.Count);
        }

        public override List<SnapShotFieldDefinitionHelper> GetSnapShotStructureDefinition(SnapShotStructureVersionsEnum structVersion)
        {
            var structure = new List<SnapShotFieldDefinitionHelper>();
            // VERSION_1 is the only version supported; every other version throws
            // ArgumentOutOfRangeException.
            if (structVersion == SnapShotStructureVersionsEnum.VERSION_1)
            {
                // A new definition list is built for each call.
                structure = PVM1530SnapShotStructureVersion1.PVM1530GetSnapShotStructure();
            }
            else
            {
                throw new ArgumentOutOfRangeException(structVersion.ToString() + " is unsupported snapshot structure Version");
            }
            return structure;
        }
    }
}
