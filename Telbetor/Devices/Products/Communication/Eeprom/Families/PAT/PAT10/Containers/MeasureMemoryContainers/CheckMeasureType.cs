/*
 * Decodes the shared header of a 20-byte measure-memory record: a type byte, a flags byte and a
 * little-endian 16-bit time, read in that order by BinaryReader. A null or other-length array
 * leaves the defaults None, 0 and 0, and the parameterless constructor passes null to get those
 * defaults.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers;

public class CheckMeasureType 
{
    #region Constructors
    public CheckMeasureType(byte[] memoryArray)
    {
        if (memoryArray is not null && memoryArray.Length is 20)
        {
            var memStream = new MemoryStream();
            var textWriter = new BinaryWriter(memStream);
            var textReader = new BinaryReader(memStream);

            textWriter.Write(memoryArray);
            memStream.Position = 0;

            MeasureType = (MemoryMeasureType)textReader.ReadByte();
            Flags = textReader.ReadByte();
            Time = textReader.ReadUInt16();
        }
        else
        {
            MeasureType = MemoryMeasureType.None; 
            Flags = 0; 
            Time = 0;
        }
    }

    public CheckMeasureType() : this(null)
    { }
    #endregion

    #region Public properties
    public MemoryMeasureType MeasureType { get; protected set; }
    public byte Flags { get; protected set; }
    public ushort Time { get; protected set; }
    /// <summary>
    /// Splits seconds into minutes and remainder with no zero padding, so Time 125 gives "2:5 s".
    /// </summary>
    public string TimeText => (Time / 60) + ":" + (Time % 60) + " s";
    #endregion
}
