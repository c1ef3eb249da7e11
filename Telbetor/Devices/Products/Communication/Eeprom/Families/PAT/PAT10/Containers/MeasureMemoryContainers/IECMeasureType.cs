/*
 * Reads only the type and flags bytes of a 20-byte record, so Time stays at the 0 set by the base
 * parameterless constructor; null or wrong-length input gives None and 0. IECText is a fixed
 * label.
 */
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers;

public class IECMeasureType : CheckMeasureType
{
    #region Constructors
    public IECMeasureType(byte[] memoryArray)
    {
        if (memoryArray is not null && memoryArray.Length is 20)
        {
            var memStream = new MemoryStream();
            var textWriter = new BinaryWriter(memStream);
            var textReader = new BinaryReader(memStream);

            textWriter.Write(memoryArray);
            memStream.Position = 0;

            MeasureType = (Enums.MemoryMeasureType)textReader.ReadByte();
            Flags = textReader.ReadByte();
        }
        else
        {
            MeasureType = Enums.MemoryMeasureType.None;
            Flags = 0;
        }
    }
    #endregion

    #region Public properties
    public string IECText => "IEC";
    #endregion
}
