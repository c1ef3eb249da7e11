/*
 * Decodes a 166-byte test definition: a count, a flags byte, a test type, one padding byte, then
 * up to twenty 8-byte measure slots. Only the first Counter slots, capped at 20, are parsed into
 * MeasureParameters. Buffer rebuilds the header plus all twenty slots, giving 4 + 20 × 8 = 164
 * bytes, with unused slots zero-filled.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers;

public class TestParametersContainer
{
    #region Constructors
    public TestParametersContainer(byte[] memoryArray)
    {
        if(memoryArray == null || memoryArray.Length != 166)
        {
            // Invalid input leaves Measures null with Counter 0; Buffer still works in that case
            // because its loop never touches Measures when Counter is 0.
            Counter = 0;
            return;
        }

        var memStream = new MemoryStream();
        var textWriter = new BinaryWriter(memStream);
        var textReader = new BinaryReader(memStream);

        textWriter.Write(memoryArray);
        memStream.Position = 0;

        Counter = textReader.ReadByte();
        Flags = textReader.ReadByte();
        TestType = (TestTypeEnum) textReader.ReadByte();
        textReader.ReadByte();

        // The array is sized by Counter, so a Counter above 20 leaves the entries from index 20
        // onward null.
        Measures = new MeasureParameters[Counter];

        for (int i = 0; i < 20 && i < Counter; i++)
            Measures[i] = new MeasureParameters(textReader.ReadBytes(8));
    }
    #endregion

    #region Public properties
    public byte Counter { get; private set; }
    public TestTypeEnum TestType { get; private set; }
    public MeasureParameters[] Measures { get; private set; }
    #endregion

    #region Private properties
    private byte Flags { get; set; }

    public byte[] Buffer
    {
        get
        {
            var memStream = new MemoryStream();
            var textWriter = new BinaryWriter(memStream);
            var textReader = new BinaryReader(memStream);

            textWriter.Write(Counter);
            textWriter.Write(Flags);
            textWriter.Write((byte) TestType);
            textWriter.Write((byte)0);

            for (int i = 0; i < 20; i++)
            {
                // Slots beyond Counter are written as eight zero bytes, which keeps every later
                // slot at its fixed offset.
                if(i < Counter)
                {
                    textWriter.Write((byte)Measures[i].MeasureType);
                    textWriter.Write(Measures[i].Flags);
                    textWriter.Write(Measures[i].Time);
                    textWriter.Write(Measures[i].Limit);
                }
                else
                    textWriter.Write(new byte[8]);
            }
            memStream.Position = 0;

            return textReader.ReadBytes(164);
        }
    }

    #endregion
}
