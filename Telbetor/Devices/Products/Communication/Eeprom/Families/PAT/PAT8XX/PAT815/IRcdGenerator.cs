/*
 * Sets RCD generation for an RcdCvType and reads a float result back from it.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815;

public interface IRcdGenerator
{
    void SetGenerate(RcdCvType rcdCVType);

    float GetResultGenerate();
}
