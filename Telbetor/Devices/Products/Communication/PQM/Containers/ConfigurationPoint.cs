/*
 * Converts one measuring point between the analyser's binary configuration frame and properties
 * that can be edited and saved as XML. The byte[] constructor picks a revision from the frame
 * length, keeps the array as Buffer and calls one reader. That reader seeks to fixed offsets,
 * fills the properties, undoes the stored mains-type shift and stops early when a range check
 * fails. GetBuffer validates the properties and then calls the matching writer, which copies
 * Buffer into a stream, overwrites the modelled bytes and replaces Buffer with the result.
 * FrameRevision is set only by the byte[] constructor, and Buffer only by that constructor and the
 * writers, so GetBuffer works only on an object built from a frame.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Containers;

/// <summary>
/// Holds one measuring point of the analyser's configuration frame. The frame revision is taken
/// from the buffer length, and on writing, the edited fields are laid over a copy of the original
/// Buffer so that bytes this class does not model are kept.
/// </summary>
public class ConfigurationPoint
{
    /// <summary>
    /// Name slot size for Rev1 to Rev3: the readers read this many bytes and GetBuffer requires
    /// this length back. Rev5 and later use a literal 256 instead of this constant.
    /// </summary>
    public const int PointNameLength = 32;

    /// <summary>
    /// Valid mains type indices are 1 to 15. The +2 done on reading must keep a value in this
    /// range, or reading stops before the N-PE flag.
    /// </summary>
    private const int MinIndexMainsType = 1;
    /// <summary>
    /// GetBuffer checks the same range. Each writer stores a value from 6 to 15 two lower, so the
    /// largest stored byte is 13. That byte reads back as 15 only with the clamp pattern where I1
    /// and I3 are nonzero and I2 and IN are zero.
    /// </summary>
    private const int MaxIndexMainsType = 15;

    /// <summary>
    /// The parameterless constructor is used for XML deserialization. FrameRevision stays at its
    /// default and Buffer stays null, so GetBuffer on such an object throws until a frame is
    /// supplied.
    /// </summary>
    public ConfigurationPoint()
    {
        // The byte[] constructor leaves HarmonicCount to the readers, so NotDefined is set only
        // here. XmlSerializer calls this constructor first and then overwrites the value from the
        // HarmonicCount element when the saved point has one.
        HarmonicCount = HarmonicCountEnum.NotDefined;
    }

    /// <summary>
    /// A null buffer or a 988-byte buffer leaves FrameRevision NotDefined and Buffer null, and
    /// GetBuffer then throws. Any other length that is not listed throws NotImplementedException.
    /// </summary>
    public ConfigurationPoint(byte[] buffer)
    {
        // Set before the null check so that the early return leaves an explicit NotDefined.
        // GetBuffer's first switch then throws on it before it ever reads Buffer.Length.
        FrameRevision = ConfigurationFrameRevisionEnum.NotDefined;
        // A 988-byte frame is handled like null: no field is read, every property keeps its
        // default value and the array is not kept.
        if (buffer == null || buffer.Length == 988)
            return;

        // The revision comes from the length alone. The Rev3 and later readers then require byte 0
        // to agree with it, while the shared Rev1/Rev2 reader makes no such check.
        switch (buffer.Length)
        {
            case 1223:
                FrameRevision = ConfigurationFrameRevisionEnum.Revision1;
                break;
            // Example: a 1278-byte frame becomes Revision2 and goes to the reader it shares with
            // Revision1, which starts at byte 0 with the point number.
            case 1278:
                FrameRevision = ConfigurationFrameRevisionEnum.Revision2;
                break;
            case 1520:
                FrameRevision = ConfigurationFrameRevisionEnum.Revision3;
                break;
            case 1746:
                FrameRevision = ConfigurationFrameRevisionEnum.Revision5;
                break;
            case 1986:
                FrameRevision = ConfigurationFrameRevisionEnum.Revision6;
                break;
            // The lengths 1986, 2000, 2012 and 2022 lie close together. A frame that is off by
            // even one byte, such as 2001 bytes, falls to the default case and throws.
            case 2000:
                FrameRevision = ConfigurationFrameRevisionEnum.Revision7;
                break;
            case 2012:
                FrameRevision = ConfigurationFrameRevisionEnum.Revision8;
                break;
            case 2022:
                FrameRevision = ConfigurationFrameRevisionEnum.Revision9;
                break;
            default:
                // Thrown before Buffer is set and before any reader runs, so an unknown length
                // produces no object.
                throw new NotImplementedException();
        }

        // The caller's array is kept by reference, not copied. The readers copy it into their own
        // stream and never write to it, and GetBuffer replaces Buffer with a new array instead of
        // changing this one.
        Buffer = buffer;
        // Rev8 and Rev9 share one layout, and so do Rev1 and Rev2. Only the total length differs,
        // so GetBuffer uses the length to tell them apart.
        switch (FrameRevision)
        {
            // Any exception a reader throws, such as a revision byte that disagrees with the
            // length or an unknown harmonic count, passes out of the constructor, so the caller
            // gets no object.
            case ConfigurationFrameRevisionEnum.Revision1:
            case ConfigurationFrameRevisionEnum.Revision2:
                SetConfigurationPointFromBufferRev1Rev2();
                break;
            case ConfigurationFrameRevisionEnum.Revision3:
                SetConfigurationPointFromBufferRev3();
                break;
            case ConfigurationFrameRevisionEnum.Revision5:
                SetConfigurationPointFromBufferRev5();
                break;
            case ConfigurationFrameRevisionEnum.Revision6:
                SetConfigurationPointFromBufferRev6();
                break;
            case ConfigurationFrameRevisionEnum.Revision7:
                SetConfigurationPointFromBufferRev7();
                break;
            case ConfigurationFrameRevisionEnum.Revision8:
            case ConfigurationFrameRevisionEnum.Revision9:
                SetConfigurationPointFromBufferRev8();
                break;
            default:
                // Every revision the first switch can assign has a case above, so this default is
                // not reached from this constructor.
                throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The XML element order fixes how a saved point is read back; changing it breaks files that
    /// were already saved.
    /// </summary>
    [XmlElement(Order = 1)]
    public byte PointNumber { get; set; }

    /// <summary>
    /// Raw name bytes; no text decoding happens in this class. Readers fill it with 32 bytes for
    /// Rev1 to Rev3 and 256 bytes for later revisions. GetBuffer returns null for any other length,
    /// so an edited name must keep exactly that size.
    /// </summary>
    [XmlElement(Order = 2)]
    public byte[] PointName { get; set; }

    /// <summary>
    /// BinaryReader and BinaryWriter store it as a four-byte little-endian IEEE single, directly
    /// after the name slot.
    /// </summary>
    [XmlElement(Order = 3)]
    public float Voltage { get; set; }

    /// <summary>
    /// One byte in the frame. The Rev1 to Rev3 readers accept 0 and 1, and the Rev5 and later
    /// readers accept 0 to 2.
    /// </summary>
    [XmlElement(Order = 4)]
    public FrequencyTypeEnum Frequency { get; set; }

    /// <summary>
    /// After reading, this can be the stored byte plus 2. The writers subtract 2 again for any
    /// value above 5, so the property always holds the unshifted type.
    /// </summary>
    [XmlElement(Order = 5)]
    public Mains MainsType { get; set; }

    /// <summary>
    /// Each clamp is one byte in the frame. Every clamp check in this class accepts 0 in addition
    /// to its listed types.
    /// </summary>
    [XmlElement(Order = 6)]
    public ClampsTypeEnum ClampsTypeI1 { get; set; }

    [XmlElement(Order = 7)]
    public ClampsTypeEnum ClampsTypeI2 { get; set; }

    [XmlElement(Order = 8)]
    public ClampsTypeEnum ClampsTypeI3 { get; set; }

    /// <summary>
    /// Like I2, this is written as 0 whenever MainsType is above 5, whatever value the property
    /// holds.
    /// </summary>
    [XmlElement(Order = 9)]
    public ClampsTypeEnum ClampsTypeIN { get; set; }

    /// <summary>
    /// Kept in bit 1 (value 2) of a flag byte at offset 180 for Rev1 and Rev2, 181 for Rev3, and
    /// 407 for Rev5 to Rev9. The other bits of that byte are not modelled and pass through
    /// unchanged.
    /// </summary>
    [XmlElement(Order = 10)]
    public bool VoltageNPe { get; set; }

    /// <summary>
    /// Only 40, 50 and 65 map to a value. A point read from a Rev1 or Rev2 frame never has this set
    /// by its reader, so it holds the enum default until GetBuffer runs.
    /// </summary>
    [XmlElement("HarmonicCount", Order = 11)]
    public HarmonicCountEnum HarmonicCount { get; set; }

    //не сериализуем для удобства перевода из xml-файла в frm-файл :-)
    [XmlIgnore]
    public byte[] Buffer { get; private set; }

    /// <summary>
    /// The revision is not serialized; it always comes from the buffer length in the constructor.
    /// </summary>
    [XmlIgnore]
    public ConfigurationFrameRevisionEnum FrameRevision { get; private set; }

    /// <summary>
    /// Gives null when the Buffer length does not match FrameRevision or when a field is out of
    /// range. On success it rewrites Buffer with the current field values and returns it.
    /// </summary>
    public byte[] GetBuffer()
    {
        // Each revision must have exactly its constructor length, for example 1986 bytes for
        // Revision6. The NotDefined revision of a null or 988-byte frame goes to default and
        // throws before any field is checked.
        switch (FrameRevision)
        {
            case ConfigurationFrameRevisionEnum.Revision1:
                if (Buffer.Length != 1223)
                    return null;

                break;
            case ConfigurationFrameRevisionEnum.Revision2:
                if (Buffer.Length != 1278)
                    return null;

                break;
            case ConfigurationFrameRevisionEnum.Revision3:
                if (Buffer.Length != 1520)
                    return null;

                break;
            case ConfigurationFrameRevisionEnum.Revision5:
                if (Buffer.Length != 1746)
                    return null;

                break;
            case ConfigurationFrameRevisionEnum.Revision6:
                if (Buffer.Length != 1986)
                    return null;

                break;
            case ConfigurationFrameRevisionEnum.Revision7:
                if (Buffer.Length != 2000)
                    return null;

                break;
            case ConfigurationFrameRevisionEnum.Revision8:
                if (Buffer.Length != 2012)
                    return null;

                break;
            case ConfigurationFrameRevisionEnum.Revision9:
                if (Buffer.Length != 2022)
                    return null;

                break;
            default:
                throw new NotImplementedException();
        }

        // A point read from a frame already has the right name length, because each reader takes
        // exactly the slot size from a frame much longer than that slot.
        if (FrameRevision == ConfigurationFrameRevisionEnum.Revision5 ||
            FrameRevision == ConfigurationFrameRevisionEnum.Revision6 ||
            FrameRevision == ConfigurationFrameRevisionEnum.Revision7 ||
            FrameRevision == ConfigurationFrameRevisionEnum.Revision8 ||
            FrameRevision == ConfigurationFrameRevisionEnum.Revision9)
        {
            // PointName is written raw with no length prefix, so its length must exactly match the
            // slot for the revision, 256 or 32 bytes; otherwise every field after it would shift.
            if (PointName.Length != 256)
                return null;
        }
        else if (PointName.Length != PointNameLength)
        {
            return null;
        }

        // These ranges follow the ones the readers use, but the frequency check here allows 0 to 2
        // for every revision.
        if (PointNumber < 1 || PointNumber > 4)
            return null;

        // Example: a Rev3 point with Frequency set to 2 passes here and is written. When that
        // frame is read back, the Rev3 reader returns before it reaches the N-PE flag and the
        // harmonic count.
        if ((int)Frequency < 0 || (int)Frequency > 2)
            return null;

        // This checks the value before the writer's shift. A value from 6 to 15 passes here and is
        // later stored as 4 to 13.
        if ((int)MainsType < MinIndexMainsType || (int)MainsType > MaxIndexMainsType)
            return null;

        // GetBuffer checks every revision against the same older clamp list, without
        // CurrentCalculated or the FS and Fx types, so a point read from a newer frame with those
        // values cannot be written back.
        if ((int)ClampsTypeI1 != 0
            && ClampsTypeI1 != ClampsTypeEnum.AUTO
            && ClampsTypeI1 != ClampsTypeEnum.C4
            && ClampsTypeI1 != ClampsTypeEnum.C4A
            && ClampsTypeI1 != ClampsTypeEnum.C5
            && ClampsTypeI1 != ClampsTypeEnum.C5A
            && ClampsTypeI1 != ClampsTypeEnum.C6
            && ClampsTypeI1 != ClampsTypeEnum.C6A
            && ClampsTypeI1 != ClampsTypeEnum.C7
            && ClampsTypeI1 != ClampsTypeEnum.C7A
            && ClampsTypeI1 != ClampsTypeEnum.F1
            && ClampsTypeI1 != ClampsTypeEnum.FXA)
        {
            return null;
        }

        // I2 uses the same list as I1. For a MainsType above 5 the writers store 0 in its place,
        // yet the property must still pass this check.
        if ((int)ClampsTypeI2 != 0
            && ClampsTypeI2 != ClampsTypeEnum.AUTO
            && ClampsTypeI2 != ClampsTypeEnum.C4
            && ClampsTypeI2 != ClampsTypeEnum.C4A
            && ClampsTypeI2 != ClampsTypeEnum.C5
            && ClampsTypeI2 != ClampsTypeEnum.C5A
            && ClampsTypeI2 != ClampsTypeEnum.C6
            && ClampsTypeI2 != ClampsTypeEnum.C6A
            && ClampsTypeI2 != ClampsTypeEnum.C7
            && ClampsTypeI2 != ClampsTypeEnum.C7A
            && ClampsTypeI2 != ClampsTypeEnum.F1
            && ClampsTypeI2 != ClampsTypeEnum.FXA)
        {
            return null;
        }

        // I3 is written exactly as held in both writer branches, so its value always reaches the
        // frame.
        if ((int)ClampsTypeI3 != 0
            && ClampsTypeI3 != ClampsTypeEnum.AUTO
            && ClampsTypeI3 != ClampsTypeEnum.C4
            && ClampsTypeI3 != ClampsTypeEnum.C4A
            && ClampsTypeI3 != ClampsTypeEnum.C5
            && ClampsTypeI3 != ClampsTypeEnum.C5A
            && ClampsTypeI3 != ClampsTypeEnum.C6
            && ClampsTypeI3 != ClampsTypeEnum.C6A
            && ClampsTypeI3 != ClampsTypeEnum.C7
            && ClampsTypeI3 != ClampsTypeEnum.C7A
            && ClampsTypeI3 != ClampsTypeEnum.F1
            && ClampsTypeI3 != ClampsTypeEnum.FXA)
        {
            return null;
        }

        // IN is checked like I2, and for a MainsType above 5 it is also replaced by 0 in the
        // frame.
        if ((int)ClampsTypeIN != 0
            && ClampsTypeIN != ClampsTypeEnum.AUTO
            && ClampsTypeIN != ClampsTypeEnum.C4
            && ClampsTypeIN != ClampsTypeEnum.C4A
            && ClampsTypeIN != ClampsTypeEnum.C5
            && ClampsTypeIN != ClampsTypeEnum.C5A
            && ClampsTypeIN != ClampsTypeEnum.C6
            && ClampsTypeIN != ClampsTypeEnum.C6A
            && ClampsTypeIN != ClampsTypeEnum.C7
            && ClampsTypeIN != ClampsTypeEnum.C7A
            && ClampsTypeIN != ClampsTypeEnum.F1
            && ClampsTypeIN != ClampsTypeEnum.FXA)
        {
            return null;
        }

        // All checks that can return null are done by this point. The Rev3 and later writers can
        // still throw ArgumentOutOfRangeException for a HarmonicCount other than 40, 50 or 65, and
        // that exception leaves GetBuffer instead of producing null.
        switch (FrameRevision)
        {
            case ConfigurationFrameRevisionEnum.Revision1:
            case ConfigurationFrameRevisionEnum.Revision2:
                GetBufferRev1Rev2();
                break;
            case ConfigurationFrameRevisionEnum.Revision3:
                GetBufferRev3();
                break;
            case ConfigurationFrameRevisionEnum.Revision5:
                GetBufferRev5();
                break;
            case ConfigurationFrameRevisionEnum.Revision6:
                GetBufferRev6();
                break;
            case ConfigurationFrameRevisionEnum.Revision7:
                GetBufferRev7();
                break;
            case ConfigurationFrameRevisionEnum.Revision8:
            case ConfigurationFrameRevisionEnum.Revision9:
                GetBufferRev8();
                break;
            default:
                throw new NotImplementedException();
        }

        // The array returned is the one now held in Buffer, so a second call starts from the frame
        // the first call produced.
        return Buffer;
    }

    /// <summary>
    /// Rev1 and Rev2 frames have no leading revision byte, so the fields start at offset 0 and the
    /// N-PE byte is at 180, one byte earlier than in Rev3.
    /// </summary>
    private void GetBufferRev1Rev2()
    {
        // The reader and writer wrap the same stream, so every Position change applies to both,
        // and a byte just written can be read back at once.
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            // The whole original frame is copied first, so the fields written after it overwrite
            // it in place and every byte outside them stays as it was.
            sourceWriter.Write(Buffer);

            // Rewind, because copying the frame left Position at the end of the stream.
            ms.Position = 0;

            // These writes land on the offsets the Rev1/Rev2 reader uses: point number 0, name 1
            // to 32, voltage 33 to 36, frequency 37, mains type 38 and clamps 39 to 42.
            sourceWriter.Write(PointNumber);
            sourceWriter.Write(PointName);
            sourceWriter.Write(Voltage);
            sourceWriter.Write((byte)Frequency);

            // Example: MainsType 5 is written as 5, together with all four clamps as they are
            // held.
            if ((byte)MainsType <= 5)
            {
                sourceWriter.Write((byte)MainsType);
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)ClampsTypeI2);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)ClampsTypeIN);
            }
            else
            {
                // This is the inverse of the +2 done on reading. Types above 5 are stored two
                // lower with I2 and IN forced to 0, so the reader can spot the layout again from
                // the clamp pattern. Example: 7 is written as 5 with I2 = 0 and IN = 0.
                sourceWriter.Write((byte)((byte)MainsType - 2));
                // I1 and I3 are written as held. The reader restores the +2 only when both are
                // nonzero, so a type of 7 with I1 = 0 is stored as 5 and reads back as 5.
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)0);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)0);
            }

            // The flag byte lies well past the clamp bytes, in the region copied unchanged from
            // the original frame.
            ms.Position = 180;

            // Only bit 1 (value 2) is changed here; 253 clears that bit alone, so the other flags
            // in the byte are kept.
            var byte_ = sourceReader.ReadByte();
            // Example: a flag byte of 4 becomes 6 when VoltageNPe is true, and a flag byte of 6
            // becomes 4 when it is false.
            if (VoltageNPe)
                byte_ |= 2;
            else
                byte_ &= 253;

            // The ReadByte above advanced Position to 181, so the position is reset before the
            // byte is written back.
            ms.Position = 180;
            sourceWriter.Write(byte_);

            // Rev1 and Rev2 frames hold no harmonic count, and 50 is set here as the fixed value.
            HarmonicCount = HarmonicCountEnum.Count50;

            // Rewind so that ReadBytes returns the whole modified frame.
            ms.Position = 0;

            // GetBuffer has already checked that Buffer is exactly 1223 or 1278 bytes long, so
            // this read takes the full stream and the frame keeps its length.
            if (FrameRevision == ConfigurationFrameRevisionEnum.Revision1)
            {
                Buffer = sourceReader.ReadBytes(1223);
            }
            else if (FrameRevision == ConfigurationFrameRevisionEnum.Revision2)
            {
                Buffer = sourceReader.ReadBytes(1278);
            }
            else
            {
                // GetBuffer calls this writer only for Revision1 or Revision2, so this branch is
                // not reached from there.
                throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Follows the same steps as the Rev1/Rev2 writer, one byte further on because of the revision
    /// byte. It also writes the harmonic count, which the older frames do not hold.
    /// </summary>
    private void GetBufferRev3()
    {
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            sourceWriter.Write(Buffer);

            // Offset 0 holds the revision byte, which is kept from the original, so the fields
            // start at 1.
            ms.Position = 1;

            // The writes land on the offsets the Rev3 reader uses: point number 1, name 2 to 33,
            // voltage 34 to 37, frequency 38, mains type 39 and clamps 40 to 43.
            sourceWriter.Write(PointNumber);
            sourceWriter.Write(PointName);
            sourceWriter.Write(Voltage);
            sourceWriter.Write((byte)Frequency);

            if ((byte)MainsType <= 5)
            {
                sourceWriter.Write((byte)MainsType);
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)ClampsTypeI2);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)ClampsTypeIN);
            }
            else
            {
                sourceWriter.Write((byte)((byte)MainsType - 2));
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)0);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)0);
            }

            // The Rev3 flag byte sits one byte later than in Rev1 and Rev2, matching the revision
            // byte at the front.
            ms.Position = 181;

            var byte_ = sourceReader.ReadByte();
            if (VoltageNPe)
                byte_ |= 2;
            else
                byte_ &= 253;

            // Reset, because ReadByte moved Position on to 182.
            ms.Position = 181;
            sourceWriter.Write(byte_);

            // The count is written as a four-byte little-endian int, which covers bytes 187 to
            // 190.
            ms.Position = 187;
            // HarmonicCount is validated only here. For any other value the throw comes after the
            // fields were written into the stream, but Buffer is not replaced, because the
            // assignment at the end is never reached.
            switch (HarmonicCount)
            {
                case HarmonicCountEnum.Count40:
                    sourceWriter.Write((int)40);
                    break;
                case HarmonicCountEnum.Count50:
                    sourceWriter.Write((int)50);
                    break;
                case HarmonicCountEnum.Count65:
                    sourceWriter.Write((int)65);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            ms.Position = 0;

            // GetBuffer has already checked that Buffer is 1520 bytes, so this read returns the
            // whole modified frame.
            Buffer = sourceReader.ReadBytes(1520);
        }
    }

    /// <summary>
    /// This follows the same pattern as Rev3, with the 256-byte name; the N-PE byte is at 407 and
    /// the count at 413, where the Rev5 to Rev9 readers take them.
    /// </summary>
    private void GetBufferRev5()
    {
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            sourceWriter.Write(Buffer);

            ms.Position = 1;

            // With the 256-byte name the fields land at point number 1, name 2 to 257, voltage 258
            // to 261, frequency 262, mains type 263 and clamps 264 to 267.
            sourceWriter.Write(PointNumber);
            sourceWriter.Write(PointName);
            sourceWriter.Write(Voltage);
            sourceWriter.Write((byte)Frequency);

            if ((byte)MainsType <= 5)
            {
                sourceWriter.Write((byte)MainsType);
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)ClampsTypeI2);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)ClampsTypeIN);
            }
            else
            {
                sourceWriter.Write((byte)((byte)MainsType - 2));
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)0);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)0);
            }

            // The flag byte at 407 lies past the clamp bytes and is only partly overwritten,
            // through the bit operation below.
            ms.Position = 407;

            var byte_ = sourceReader.ReadByte();
            if (VoltageNPe)
                byte_ |= 2;
            else
                byte_ &= 253;

            // Reset, because ReadByte moved Position on to 408.
            ms.Position = 407;
            sourceWriter.Write(byte_);

            // The int takes bytes 413 to 416 in little-endian order. Example: 65 is stored as 65,
            // 0, 0, 0, so the reader's single byte at 413 gives 65.
            ms.Position = 413;
            switch (HarmonicCount)
            {
                case HarmonicCountEnum.Count40:
                    sourceWriter.Write((int)40);
                    break;
                case HarmonicCountEnum.Count50:
                    sourceWriter.Write((int)50);
                    break;
                case HarmonicCountEnum.Count65:
                    sourceWriter.Write((int)65);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            ms.Position = 0;

            // GetBuffer has already checked for exactly 1746 bytes, so the full frame is read
            // back.
            Buffer = sourceReader.ReadBytes(1746);
        }
    }

    /// <summary>
    /// Rev6 and Rev7 have the N-PE byte at 407 and the count at 413, as their readers use.
    /// </summary>
    private void GetBufferRev6()
    {
        // Same body as GetBufferRev5, field for field and offset for offset; only the length read
        // back at the end differs.
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            sourceWriter.Write(Buffer);

            ms.Position = 1;

            sourceWriter.Write(PointNumber);
            sourceWriter.Write(PointName);
            sourceWriter.Write(Voltage);
            sourceWriter.Write((byte)Frequency);

            if ((byte)MainsType <= 5)
            {
                sourceWriter.Write((byte)MainsType);
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)ClampsTypeI2);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)ClampsTypeIN);
            }
            else
            {
                sourceWriter.Write((byte)((byte)MainsType - 2));
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)0);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)0);
            }

            ms.Position = 407;

            var byte_ = sourceReader.ReadByte();
            if (VoltageNPe)
                byte_ |= 2;
            else
                byte_ &= 253;

            ms.Position = 407;
            sourceWriter.Write(byte_);

            ms.Position = 413;
            switch (HarmonicCount)
            {
                case HarmonicCountEnum.Count40:
                    sourceWriter.Write((int)40);
                    break;
                case HarmonicCountEnum.Count50:
                    sourceWriter.Write((int)50);
                    break;
                case HarmonicCountEnum.Count65:
                    sourceWriter.Write((int)65);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            ms.Position = 0;

            // Matches the 1986-byte length that GetBuffer checks for Revision6.
            Buffer = sourceReader.ReadBytes(1986);
        }
    }

    /// <summary>
    /// Same body as GetBufferRev6, with the Rev7 length of 2000 bytes at the end.
    /// </summary>
    private void GetBufferRev7()
    {
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            sourceWriter.Write(Buffer);

            ms.Position = 1;

            sourceWriter.Write(PointNumber);
            sourceWriter.Write(PointName);
            sourceWriter.Write(Voltage);
            sourceWriter.Write((byte)Frequency);

            if ((byte)MainsType <= 5)
            {
                sourceWriter.Write((byte)MainsType);
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)ClampsTypeI2);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)ClampsTypeIN);
            }
            else
            {
                sourceWriter.Write((byte)((byte)MainsType - 2));
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)0);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)0);
            }

            ms.Position = 407;

            var byte_ = sourceReader.ReadByte();
            if (VoltageNPe)
                byte_ |= 2;
            else
                byte_ &= 253;

            ms.Position = 407;
            sourceWriter.Write(byte_);

            ms.Position = 413;
            switch (HarmonicCount)
            {
                case HarmonicCountEnum.Count40:
                    sourceWriter.Write((int)40);
                    break;
                case HarmonicCountEnum.Count50:
                    sourceWriter.Write((int)50);
                    break;
                case HarmonicCountEnum.Count65:
                    sourceWriter.Write((int)65);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            ms.Position = 0;

            // Matches the 2000-byte length that GetBuffer checks for Revision7.
            Buffer = sourceReader.ReadBytes(2000);
        }
    }

    /// <summary>
    /// Rev8 and Rev9 write the count at 413, the same offset their reader uses.
    /// </summary>
    private void GetBufferRev8()
    {
        // Serves both Revision8 and Revision9, because their fields sit at the same offsets. The
        // revision byte at offset 0 is kept from the original frame.
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            sourceWriter.Write(Buffer);

            // Starting at 1 keeps byte 0, so a Rev9 frame stays marked as Rev9 after writing.
            ms.Position = 1;

            sourceWriter.Write(PointNumber);
            sourceWriter.Write(PointName);
            sourceWriter.Write(Voltage);
            sourceWriter.Write((byte)Frequency);

            if ((byte)MainsType <= 5)
            {
                sourceWriter.Write((byte)MainsType);
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)ClampsTypeI2);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)ClampsTypeIN);
            }
            else
            {
                sourceWriter.Write((byte)((byte)MainsType - 2));
                sourceWriter.Write((byte)ClampsTypeI1);
                sourceWriter.Write((byte)0);
                sourceWriter.Write((byte)ClampsTypeI3);
                sourceWriter.Write((byte)0);
            }

            ms.Position = 407;

            var byte_ = sourceReader.ReadByte();
            if (VoltageNPe)
                byte_ |= 2;
            else
                byte_ &= 253;

            ms.Position = 407;
            sourceWriter.Write(byte_);

            // Uses the same four-byte count as the Rev5 to Rev7 writers, again stored at bytes 413
            // to 416.
            ms.Position = 413;
            switch (HarmonicCount)
            {
                case HarmonicCountEnum.Count40:
                    sourceWriter.Write((int)40);
                    break;
                case HarmonicCountEnum.Count50:
                    sourceWriter.Write((int)50);
                    break;
                case HarmonicCountEnum.Count65:
                    sourceWriter.Write((int)65);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            ms.Position = 0;

            // GetBuffer only reaches this for a 2012- or 2022-byte Buffer, so ReadBytes(2500)
            // returns just the bytes that are in the stream and the length is kept unchanged.
            Buffer = sourceReader.ReadBytes(2500);
        }
    }

    /// <summary>
    /// The reader copies Buffer into a stream so that it can jump to fixed offsets. Rev1 and Rev2
    /// have no revision byte and a 32-byte name.
    /// </summary>
    private void SetConfigurationPointFromBufferRev1Rev2()
    {
        // Reads the fields in the same order in which GetBufferRev1Rev2 writes them.
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            // The frame is copied into the stream so that the reader can seek, and the Buffer
            // array itself is never written to.
            sourceWriter.Write(Buffer);

            ms.Position = 0;

            // Each byte is cast to its enum without checking that the value is defined. Only the
            // range checks below reject bad values.
            PointNumber = sourceReader.ReadByte();
            // Reads exactly 32 bytes, so PointName has the length GetBuffer later requires for
            // Rev1 and Rev2.
            PointName = sourceReader.ReadBytes(PointNameLength);
            Voltage = sourceReader.ReadSingle();
            Frequency = (FrequencyTypeEnum)sourceReader.ReadByte();
            // This is the stored byte and may still be raised by 2 by the test after the clamps.
            MainsType = (Mains)sourceReader.ReadByte();
            ClampsTypeI1 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI2 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI3 = (ClampsTypeEnum)sourceReader.ReadByte();
            // The test that follows raises MainsType by 2 when I2 and IN are 0 while I1 and I3 are
            // not. Example: stored 4 with I1 = 3, I2 = 0, I3 = 3 and IN = 0 becomes 6, while the
            // same bytes with I1 = 0 stay at 4. A stored type of 5 or less with that clamp pattern
            // is raised as well.
            ClampsTypeIN = (ClampsTypeEnum)sourceReader.ReadByte();

            //не хак, но нам надо определить заскладированную Npe, а схему определить надо для использования
            if ((byte)ClampsTypeI2 == 0 && (byte)ClampsTypeIN == 0 && (byte)ClampsTypeI1 != 0 &&
                (byte)ClampsTypeI3 != 0)
                MainsType += 2;

            // The checks that follow return early without throwing. When one fails, VoltageNPe is
            // left false and the fields already read keep whatever values they were read with.
            if (PointNumber < 1 || PointNumber > 4)
                return;
            // Rev1 to Rev3 accept only frequency values 0 and 1, while the newer revisions and
            // GetBuffer also allow 2.
            if ((int)Frequency < 0 || (int)Frequency > 1)
                return;
            // This check runs after the shift. Example: stored 13 with the pattern becomes 15 and
            // passes, while stored 14 becomes 16 and the method returns here.
            if ((int)MainsType < MinIndexMainsType || (int)MainsType > MaxIndexMainsType)
                return;
            // Rev1 and Rev2 check the clamps by numeric range, 0 to 5, instead of the named lists
            // that the later revisions use.
            if ((int)ClampsTypeI1 < 0 || (int)ClampsTypeI1 > 5)
                return;
            if ((int)ClampsTypeI2 < 0 || (int)ClampsTypeI2 > 5)
                return;
            if ((int)ClampsTypeI3 < 0 || (int)ClampsTypeI3 > 5)
                return;
            // The && binds tighter than ||, so IN passes when it is 0 to 5 or is 255 or more. 255
            // is the only byte value above 5 that is accepted here.
            if ((int)ClampsTypeIN < 0 || (int)ClampsTypeIN > 5 && (int)ClampsTypeIN < 255)
                return;

            // The reader jumps straight to the flag byte; the bytes between the clamps and 180 are
            // not modelled.
            ms.Position = 180;

            var byteN = sourceReader.ReadByte();
            // Only bit 1 decides the flag, so a byte of 2, 3 or 6 gives true, and a byte of 0, 1
            // or 4 gives false.
            if ((byteN & 2) == 2)
                VoltageNPe = true;
            else
                VoltageNPe = false;
        }
    }

    /// <summary>
    /// The layout is one revision byte, point number, 32-byte name, float voltage, then single
    /// bytes for frequency, mains type and four clamps. The N-PE flag is at 181 and the harmonic
    /// count at 187.
    /// </summary>
    private void SetConfigurationPointFromBufferRev3()
    {
        // Uses the Rev3 offsets that GetBufferRev3 writes; the checks and the flag handling follow
        // the Rev1/Rev2 reader.
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            sourceWriter.Write(Buffer);

            ms.Position = 0;

            // The first byte must equal the numeric value of the revision chosen from the length;
            // if the two disagree, reading throws.
            var revision = sourceReader.ReadByte();
            // Nothing is assigned before this check, so a mismatch throws out of the constructor
            // with every field still unset.
            if ((byte)FrameRevision != revision)
                throw new ArgumentOutOfRangeException();

            // Reading continues from byte 1, straight after the revision byte.
            PointNumber = sourceReader.ReadByte();
            PointName = sourceReader.ReadBytes(PointNameLength);
            Voltage = sourceReader.ReadSingle();
            Frequency = (FrequencyTypeEnum)sourceReader.ReadByte();
            MainsType = (Mains)sourceReader.ReadByte();
            ClampsTypeI1 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI2 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI3 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeIN = (ClampsTypeEnum)sourceReader.ReadByte();

            //не хак, но нам надо определить заскладированную Npe, а схему определить надо для использования
            if ((byte)ClampsTypeI2 == 0 && (byte)ClampsTypeIN == 0 && (byte)ClampsTypeI1 != 0 &&
                (byte)ClampsTypeI3 != 0)
                MainsType += 2;

            // Any early return here also skips the harmonic count. HarmonicCount then keeps its
            // default value, because the byte[] constructor never sets it.
            if (PointNumber < 1 || PointNumber > 4)
                return;
            // The same 0 to 1 frequency range as Rev1 and Rev2.
            if ((int)Frequency < 0 || (int)Frequency > 1)
                return;
            if ((int)MainsType < MinIndexMainsType || (int)MainsType > MaxIndexMainsType)
                return;
            if ((int)ClampsTypeI1 < 0 || (int)ClampsTypeI1 > 5)
                return;
            if ((int)ClampsTypeI2 < 0 || (int)ClampsTypeI2 > 5)
                return;
            if ((int)ClampsTypeI3 < 0 || (int)ClampsTypeI3 > 5)
                return;
            // Same IN rule as in the Rev1/Rev2 reader: 0 to 5 pass, and so does 255.
            if ((int)ClampsTypeIN < 0 || (int)ClampsTypeIN > 5 && (int)ClampsTypeIN < 255)
                return;

            // Offset 181, one byte later than in Rev1 and Rev2, because of the revision byte at
            // the front.
            ms.Position = 181;

            var byteN = sourceReader.ReadByte();
            if ((byteN & 2) == 2)
                VoltageNPe = true;
            else
                VoltageNPe = false;

            // Only the first byte of the four-byte int that GetBufferRev3 writes at 187 is read;
            // 40, 50 and 65 all fit in that byte, and any other value throws.
            ms.Position = 187;
            var byte_ = sourceReader.ReadByte();
            // The value is compared as a plain number, so a frame holding 0 or 64 at 187 throws
            // out of the constructor.
            switch (byte_)
            {
                case 40:
                    HarmonicCount = HarmonicCountEnum.Count40;
                    break;
                case 50:
                    HarmonicCount = HarmonicCountEnum.Count50;
                    break;
                case 65:
                    HarmonicCount = HarmonicCountEnum.Count65;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Same layout as Rev3 but with a 256-byte name, so the clamp bytes end at 266. The N-PE flag
    /// is read at 407 and the count at 413.
    /// </summary>
    private void SetConfigurationPointFromBufferRev5()
    {
        // Uses the 256-byte name layout that GetBufferRev5 writes, and checks the clamps against
        // named lists instead of a numeric range.
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            sourceWriter.Write(Buffer);

            ms.Position = 0;

            var revision = sourceReader.ReadByte();
            if ((byte)FrameRevision != revision)
                throw new ArgumentOutOfRangeException();

            PointNumber = sourceReader.ReadByte();
            // Exactly 256 bytes, which is the name length GetBuffer requires for Revision5 and
            // later.
            PointName = sourceReader.ReadBytes(256);
            Voltage = sourceReader.ReadSingle();
            Frequency = (FrequencyTypeEnum)sourceReader.ReadByte();
            MainsType = (Mains)sourceReader.ReadByte();
            ClampsTypeI1 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI2 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI3 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeIN = (ClampsTypeEnum)sourceReader.ReadByte();

            //не хак, но нам надо определить заскладированную Npe, а схему определить надо для использования
            if ((byte)ClampsTypeI2 == 0 && (byte)ClampsTypeIN == 0 && (byte)ClampsTypeI1 != 0 &&
                (byte)ClampsTypeI3 != 0)
                MainsType += 2;

            if (PointNumber < 1 || PointNumber > 4)
                return;
            // Rev5 and later accept frequency value 2.
            if ((int)Frequency < 0 || (int)Frequency > 2)
                return;
            if ((int)MainsType < MinIndexMainsType || (int)MainsType > MaxIndexMainsType)
                return;
            // The I1 list does not include CurrentCalculated, unlike the lists for I2 and IN
            // below.
            if ((int)ClampsTypeI1 != 0
                && ClampsTypeI1 != ClampsTypeEnum.AUTO
                && ClampsTypeI1 != ClampsTypeEnum.C4
                && ClampsTypeI1 != ClampsTypeEnum.C4A
                && ClampsTypeI1 != ClampsTypeEnum.C5
                && ClampsTypeI1 != ClampsTypeEnum.C5A
                && ClampsTypeI1 != ClampsTypeEnum.C6
                && ClampsTypeI1 != ClampsTypeEnum.C6A
                && ClampsTypeI1 != ClampsTypeEnum.C7
                && ClampsTypeI1 != ClampsTypeEnum.C7A
                && ClampsTypeI1 != ClampsTypeEnum.F1
                && ClampsTypeI1 != ClampsTypeEnum.FXA)
                return;

            // I2 also accepts CurrentCalculated here. GetBuffer's list does not include it, so
            // such a point cannot be written back.
            if ((int)ClampsTypeI2 != 0
                && ClampsTypeI2 != ClampsTypeEnum.AUTO
                && ClampsTypeI2 != ClampsTypeEnum.C4
                && ClampsTypeI2 != ClampsTypeEnum.C4A
                && ClampsTypeI2 != ClampsTypeEnum.C5
                && ClampsTypeI2 != ClampsTypeEnum.C5A
                && ClampsTypeI2 != ClampsTypeEnum.C6
                && ClampsTypeI2 != ClampsTypeEnum.C6A
                && ClampsTypeI2 != ClampsTypeEnum.C7
                && ClampsTypeI2 != ClampsTypeEnum.C7A
                && ClampsTypeI2 != ClampsTypeEnum.F1
                && ClampsTypeI2 != ClampsTypeEnum.FXA
                && ClampsTypeI2 != ClampsTypeEnum.CurrentCalculated)
                return;

            if ((int)ClampsTypeI3 != 0
                && ClampsTypeI3 != ClampsTypeEnum.AUTO
                && ClampsTypeI3 != ClampsTypeEnum.C4
                && ClampsTypeI3 != ClampsTypeEnum.C4A
                && ClampsTypeI3 != ClampsTypeEnum.C5
                && ClampsTypeI3 != ClampsTypeEnum.C5A
                && ClampsTypeI3 != ClampsTypeEnum.C6
                && ClampsTypeI3 != ClampsTypeEnum.C6A
                && ClampsTypeI3 != ClampsTypeEnum.C7
                && ClampsTypeI3 != ClampsTypeEnum.C7A
                && ClampsTypeI3 != ClampsTypeEnum.F1
                && ClampsTypeI3 != ClampsTypeEnum.FXA)
            {
                // In Rev5 an I3 value outside the list is still accepted when I1 is
                // CurrentCalculated.
                if (ClampsTypeI1 != ClampsTypeEnum.CurrentCalculated)
                {
                    return;
                }
            }

            // IN accepts CurrentCalculated in the same way as I2.
            if ((int)ClampsTypeIN != 0
                && ClampsTypeIN != ClampsTypeEnum.AUTO
                && ClampsTypeIN != ClampsTypeEnum.C4
                && ClampsTypeIN != ClampsTypeEnum.C4A
                && ClampsTypeIN != ClampsTypeEnum.C5
                && ClampsTypeIN != ClampsTypeEnum.C5A
                && ClampsTypeIN != ClampsTypeEnum.C6
                && ClampsTypeIN != ClampsTypeEnum.C6A
                && ClampsTypeIN != ClampsTypeEnum.C7
                && ClampsTypeIN != ClampsTypeEnum.C7A
                && ClampsTypeIN != ClampsTypeEnum.F1
                && ClampsTypeIN != ClampsTypeEnum.FXA
                && ClampsTypeIN != ClampsTypeEnum.CurrentCalculated)
                return;

            // The flag byte at 407 comes after the 268 bytes of modelled fields.
            ms.Position = 407;

            var byteN = sourceReader.ReadByte();
            if ((byteN & 2) == 2)
                VoltageNPe = true;
            else
                VoltageNPe = false;

            // Rev5 reads the harmonic count at 413, where GetBufferRev5 writes it.
            ms.Position = 413;
            var byte_ = sourceReader.ReadByte();
            // Same three accepted counts as Rev3; any other byte throws out of the constructor.
            switch (byte_)
            {
                case 40:
                    HarmonicCount = HarmonicCountEnum.Count40;
                    break;
                case 50:
                    HarmonicCount = HarmonicCountEnum.Count50;
                    break;
                case 65:
                    HarmonicCount = HarmonicCountEnum.Count65;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Same as the Rev5 reader, except that I3 gets no exception when I1 is CurrentCalculated, so
    /// the I3 list is applied on its own.
    /// </summary>
    private void SetConfigurationPointFromBufferRev6()
    {
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            sourceWriter.Write(Buffer);

            ms.Position = 0;

            var revision = sourceReader.ReadByte();
            if ((byte)FrameRevision != revision)
                throw new ArgumentOutOfRangeException();

            PointNumber = sourceReader.ReadByte();
            PointName = sourceReader.ReadBytes(256);
            Voltage = sourceReader.ReadSingle();
            Frequency = (FrequencyTypeEnum)sourceReader.ReadByte();
            MainsType = (Mains)sourceReader.ReadByte();
            ClampsTypeI1 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI2 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI3 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeIN = (ClampsTypeEnum)sourceReader.ReadByte();

            //не хак, но нам надо определить заскладированную Npe, а схему определить надо для использования
            if ((byte)ClampsTypeI2 == 0 && (byte)ClampsTypeIN == 0 && (byte)ClampsTypeI1 != 0 &&
                (byte)ClampsTypeI3 != 0)
                MainsType += 2;

            if (PointNumber < 1 || PointNumber > 4)
                return;
            if ((int)Frequency < 0 || (int)Frequency > 2)
                return;
            if ((int)MainsType < MinIndexMainsType || (int)MainsType > MaxIndexMainsType)
                return;
            if ((int)ClampsTypeI1 != 0 &&
                ClampsTypeI1 != ClampsTypeEnum.AUTO &&
                ClampsTypeI1 != ClampsTypeEnum.C4 &&
                ClampsTypeI1 != ClampsTypeEnum.C4A &&
                ClampsTypeI1 != ClampsTypeEnum.C5 &&
                ClampsTypeI1 != ClampsTypeEnum.C5A &&
                ClampsTypeI1 != ClampsTypeEnum.C6 &&
                ClampsTypeI1 != ClampsTypeEnum.C6A &&
                ClampsTypeI1 != ClampsTypeEnum.C7 &&
                ClampsTypeI1 != ClampsTypeEnum.C7A &&
                ClampsTypeI1 != ClampsTypeEnum.F1 &&
                ClampsTypeI1 != ClampsTypeEnum.FXA)
                return;

            if ((int)ClampsTypeI2 != 0 &&
                ClampsTypeI2 != ClampsTypeEnum.AUTO &&
                ClampsTypeI2 != ClampsTypeEnum.C4 &&
                ClampsTypeI2 != ClampsTypeEnum.C4A &&
                ClampsTypeI2 != ClampsTypeEnum.C5 &&
                ClampsTypeI2 != ClampsTypeEnum.C5A &&
                ClampsTypeI2 != ClampsTypeEnum.C6 &&
                ClampsTypeI2 != ClampsTypeEnum.C6A &&
                ClampsTypeI2 != ClampsTypeEnum.C7 &&
                ClampsTypeI2 != ClampsTypeEnum.C7A &&
                ClampsTypeI2 != ClampsTypeEnum.F1 &&
                ClampsTypeI2 != ClampsTypeEnum.FXA &&
                ClampsTypeI2 != ClampsTypeEnum.CurrentCalculated)
                return;

            // Unlike in Rev5, an I3 value outside this list always ends reading here.
            if ((int)ClampsTypeI3 != 0 &&
                ClampsTypeI3 != ClampsTypeEnum.AUTO &&
                ClampsTypeI3 != ClampsTypeEnum.C4 &&
                ClampsTypeI3 != ClampsTypeEnum.C4A &&
                ClampsTypeI3 != ClampsTypeEnum.C5 &&
                ClampsTypeI3 != ClampsTypeEnum.C5A &&
                ClampsTypeI3 != ClampsTypeEnum.C6 &&
                ClampsTypeI3 != ClampsTypeEnum.C6A &&
                ClampsTypeI3 != ClampsTypeEnum.C7 &&
                ClampsTypeI3 != ClampsTypeEnum.C7A &&
                ClampsTypeI3 != ClampsTypeEnum.F1 &&
                ClampsTypeI3 != ClampsTypeEnum.FXA)
                return;

            if ((int)ClampsTypeIN != 0 &&
                ClampsTypeIN != ClampsTypeEnum.AUTO &&
                ClampsTypeIN != ClampsTypeEnum.C4 &&
                ClampsTypeIN != ClampsTypeEnum.C4A &&
                ClampsTypeIN != ClampsTypeEnum.C5 &&
                ClampsTypeIN != ClampsTypeEnum.C5A &&
                ClampsTypeIN != ClampsTypeEnum.C6 &&
                ClampsTypeIN != ClampsTypeEnum.C6A &&
                ClampsTypeIN != ClampsTypeEnum.C7 &&
                ClampsTypeIN != ClampsTypeEnum.C7A &&
                ClampsTypeIN != ClampsTypeEnum.F1 &&
                ClampsTypeIN != ClampsTypeEnum.FXA &&
                ClampsTypeIN != ClampsTypeEnum.CurrentCalculated)
                return;

            // Same flag offset as Rev5, so GetBufferRev6 writes it back to the same place.
            ms.Position = 407;

            var byteN = sourceReader.ReadByte();
            if ((byteN & 2) == 2)
                VoltageNPe = true;
            else
                VoltageNPe = false;

            // The count is read from its low byte at 413, the first of the four bytes the writer
            // stores.
            ms.Position = 413;
            var byte_ = sourceReader.ReadByte();
            switch (byte_)
            {
                case 40:
                    HarmonicCount = HarmonicCountEnum.Count40;
                    break;
                case 50:
                    HarmonicCount = HarmonicCountEnum.Count50;
                    break;
                case 65:
                    HarmonicCount = HarmonicCountEnum.Count65;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Rev7 differs from Rev6 only in its frame length.
    /// </summary>
    private void SetConfigurationPointFromBufferRev7()
    {
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            sourceWriter.Write(Buffer);

            ms.Position = 0;

            // Byte 0 must equal (byte)Revision7, since only a 2000-byte frame reaches this reader.
            var revision = sourceReader.ReadByte();
            if ((byte)FrameRevision != revision)
                throw new ArgumentOutOfRangeException();

            PointNumber = sourceReader.ReadByte();
            // The 256-byte name slot is the same as in Rev5 and Rev6.
            PointName = sourceReader.ReadBytes(256);
            Voltage = sourceReader.ReadSingle();
            Frequency = (FrequencyTypeEnum)sourceReader.ReadByte();
            MainsType = (Mains)sourceReader.ReadByte();
            ClampsTypeI1 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI2 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI3 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeIN = (ClampsTypeEnum)sourceReader.ReadByte();

            //не хак, но нам надо определить заскладированную Npe, а схему определить надо для использования
            if ((byte)ClampsTypeI2 == 0 && (byte)ClampsTypeIN == 0 && (byte)ClampsTypeI1 != 0 &&
                (byte)ClampsTypeI3 != 0)
                MainsType += 2;

            if (PointNumber < 1 || PointNumber > 4)
                return;
            if ((int)Frequency < 0 || (int)Frequency > 2)
                return;
            if ((int)MainsType < MinIndexMainsType || (int)MainsType > MaxIndexMainsType)
                return;
            if ((int)ClampsTypeI1 != 0 &&
                ClampsTypeI1 != ClampsTypeEnum.AUTO &&
                ClampsTypeI1 != ClampsTypeEnum.C4 &&
                ClampsTypeI1 != ClampsTypeEnum.C4A &&
                ClampsTypeI1 != ClampsTypeEnum.C5 &&
                ClampsTypeI1 != ClampsTypeEnum.C5A &&
                ClampsTypeI1 != ClampsTypeEnum.C6 &&
                ClampsTypeI1 != ClampsTypeEnum.C6A &&
                ClampsTypeI1 != ClampsTypeEnum.C7 &&
                ClampsTypeI1 != ClampsTypeEnum.C7A &&
                ClampsTypeI1 != ClampsTypeEnum.F1 &&
                ClampsTypeI1 != ClampsTypeEnum.FXA)
                return;

            if ((int)ClampsTypeI2 != 0 &&
                ClampsTypeI2 != ClampsTypeEnum.AUTO &&
                ClampsTypeI2 != ClampsTypeEnum.C4 &&
                ClampsTypeI2 != ClampsTypeEnum.C4A &&
                ClampsTypeI2 != ClampsTypeEnum.C5 &&
                ClampsTypeI2 != ClampsTypeEnum.C5A &&
                ClampsTypeI2 != ClampsTypeEnum.C6 &&
                ClampsTypeI2 != ClampsTypeEnum.C6A &&
                ClampsTypeI2 != ClampsTypeEnum.C7 &&
                ClampsTypeI2 != ClampsTypeEnum.C7A &&
                ClampsTypeI2 != ClampsTypeEnum.F1 &&
                ClampsTypeI2 != ClampsTypeEnum.FXA &&
                ClampsTypeI2 != ClampsTypeEnum.CurrentCalculated)
                return;

            if ((int)ClampsTypeI3 != 0 &&
                ClampsTypeI3 != ClampsTypeEnum.AUTO &&
                ClampsTypeI3 != ClampsTypeEnum.C4 &&
                ClampsTypeI3 != ClampsTypeEnum.C4A &&
                ClampsTypeI3 != ClampsTypeEnum.C5 &&
                ClampsTypeI3 != ClampsTypeEnum.C5A &&
                ClampsTypeI3 != ClampsTypeEnum.C6 &&
                ClampsTypeI3 != ClampsTypeEnum.C6A &&
                ClampsTypeI3 != ClampsTypeEnum.C7 &&
                ClampsTypeI3 != ClampsTypeEnum.C7A &&
                ClampsTypeI3 != ClampsTypeEnum.F1 &&
                ClampsTypeI3 != ClampsTypeEnum.FXA)
                return;

            if ((int)ClampsTypeIN != 0 &&
                ClampsTypeIN != ClampsTypeEnum.AUTO &&
                ClampsTypeIN != ClampsTypeEnum.C4 &&
                ClampsTypeIN != ClampsTypeEnum.C4A &&
                ClampsTypeIN != ClampsTypeEnum.C5 &&
                ClampsTypeIN != ClampsTypeEnum.C5A &&
                ClampsTypeIN != ClampsTypeEnum.C6 &&
                ClampsTypeIN != ClampsTypeEnum.C6A &&
                ClampsTypeIN != ClampsTypeEnum.C7 &&
                ClampsTypeIN != ClampsTypeEnum.C7A &&
                ClampsTypeIN != ClampsTypeEnum.F1 &&
                ClampsTypeIN != ClampsTypeEnum.FXA &&
                ClampsTypeIN != ClampsTypeEnum.CurrentCalculated)
                return;

            ms.Position = 407;

            var byteN = sourceReader.ReadByte();
            if ((byteN & 2) == 2)
                VoltageNPe = true;
            else
                VoltageNPe = false;

            ms.Position = 413;
            var byte_ = sourceReader.ReadByte();
            switch (byte_)
            {
                case 40:
                    HarmonicCount = HarmonicCountEnum.Count40;
                    break;
                case 50:
                    HarmonicCount = HarmonicCountEnum.Count50;
                    break;
                case 65:
                    HarmonicCount = HarmonicCountEnum.Count65;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Rev8 and Rev9 are both read here. The FrameRevision check against byte 0 still tells them
    /// apart.
    /// </summary>
    private void SetConfigurationPointFromBufferRev8()
    {
        // Reads the layout that GetBufferRev8 writes for both Revision8 and Revision9.
        using (var ms = new MemoryStream())
        {
            var sourceReader = new BinaryReader(ms);
            var sourceWriter = new BinaryWriter(ms);

            sourceWriter.Write(Buffer);

            ms.Position = 0;

            var revision = sourceReader.ReadByte();
            // Example: a 2022-byte frame is Revision9, so byte 0 must equal (byte)Revision9. A
            // 2022-byte frame whose byte 0 equals (byte)Revision8 throws.
            if ((byte)FrameRevision != revision)
                throw new ArgumentOutOfRangeException();

            PointNumber = sourceReader.ReadByte();
            // 256 bytes, so PointName has the length that GetBuffer checks for Revision8 and
            // Revision9.
            PointName = sourceReader.ReadBytes(256);
            Voltage = sourceReader.ReadSingle();
            Frequency = (FrequencyTypeEnum)sourceReader.ReadByte();
            MainsType = (Mains)sourceReader.ReadByte();
            ClampsTypeI1 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI2 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeI3 = (ClampsTypeEnum)sourceReader.ReadByte();
            ClampsTypeIN = (ClampsTypeEnum)sourceReader.ReadByte();

            //не хак, но нам надо определить заскладированную Npe, а схему определить надо для использования
            if ((byte)ClampsTypeI2 == 0 && (byte)ClampsTypeIN == 0 && (byte)ClampsTypeI1 != 0 &&
                (byte)ClampsTypeI3 != 0)
                MainsType += 2;

            if (PointNumber < 1 || PointNumber > 4)
                return;
            if ((int)Frequency < 0 || (int)Frequency > 2)
                return;
            if ((int)MainsType < MinIndexMainsType || (int)MainsType > MaxIndexMainsType)
                return;
            // Rev8 and Rev9 accept the extra FS and Fx clamp types. GetBuffer does not accept
            // them, so a point that holds one of them reads in but gives null when it is written
            // back.
            if ((int)ClampsTypeI1 != 0 &&
                ClampsTypeI1 != ClampsTypeEnum.AUTO &&
                ClampsTypeI1 != ClampsTypeEnum.C4 &&
                ClampsTypeI1 != ClampsTypeEnum.C4A &&
                ClampsTypeI1 != ClampsTypeEnum.C5 &&
                ClampsTypeI1 != ClampsTypeEnum.C5A &&
                ClampsTypeI1 != ClampsTypeEnum.C6 &&
                ClampsTypeI1 != ClampsTypeEnum.C6A &&
                ClampsTypeI1 != ClampsTypeEnum.C7 &&
                ClampsTypeI1 != ClampsTypeEnum.C7A &&
                ClampsTypeI1 != ClampsTypeEnum.F1 &&
                ClampsTypeI1 != ClampsTypeEnum.FSx &&
                ClampsTypeI1 != ClampsTypeEnum.FSxA &&
                ClampsTypeI1 != ClampsTypeEnum.FSXx &&
                ClampsTypeI1 != ClampsTypeEnum.Fx1 &&
                ClampsTypeI1 != ClampsTypeEnum.Fx6 &&
                ClampsTypeI1 != ClampsTypeEnum.FXA &&
                ClampsTypeI1 != ClampsTypeEnum.FxA1 &&
                ClampsTypeI1 != ClampsTypeEnum.FxA6
               )
                return;

            // CurrentCalculated is accepted only for I2 and IN, not for I1 and I3.
            if ((int)ClampsTypeI2 != 0 &&
                ClampsTypeI2 != ClampsTypeEnum.AUTO &&
                ClampsTypeI2 != ClampsTypeEnum.C4 &&
                ClampsTypeI2 != ClampsTypeEnum.C4A &&
                ClampsTypeI2 != ClampsTypeEnum.C5 &&
                ClampsTypeI2 != ClampsTypeEnum.C5A &&
                ClampsTypeI2 != ClampsTypeEnum.C6 &&
                ClampsTypeI2 != ClampsTypeEnum.C6A &&
                ClampsTypeI2 != ClampsTypeEnum.C7 &&
                ClampsTypeI2 != ClampsTypeEnum.C7A &&
                ClampsTypeI2 != ClampsTypeEnum.F1 &&
                ClampsTypeI2 != ClampsTypeEnum.FSx &&
                ClampsTypeI2 != ClampsTypeEnum.FSxA &&
                ClampsTypeI2 != ClampsTypeEnum.FSXx &&
                ClampsTypeI2 != ClampsTypeEnum.Fx1 &&
                ClampsTypeI2 != ClampsTypeEnum.Fx6 &&
                ClampsTypeI2 != ClampsTypeEnum.FXA &&
                ClampsTypeI2 != ClampsTypeEnum.FxA1 &&
                ClampsTypeI2 != ClampsTypeEnum.FxA6 &&
                ClampsTypeI2 != ClampsTypeEnum.CurrentCalculated)
                return;

            // Like Rev6 and Rev7, I3 does not accept CurrentCalculated, but it does take the FS
            // and Fx types listed for I1.
            if ((int)ClampsTypeI3 != 0 &&
                ClampsTypeI3 != ClampsTypeEnum.AUTO &&
                ClampsTypeI3 != ClampsTypeEnum.C4 &&
                ClampsTypeI3 != ClampsTypeEnum.C4A &&
                ClampsTypeI3 != ClampsTypeEnum.C5 &&
                ClampsTypeI3 != ClampsTypeEnum.C5A &&
                ClampsTypeI3 != ClampsTypeEnum.C6 &&
                ClampsTypeI3 != ClampsTypeEnum.C6A &&
                ClampsTypeI3 != ClampsTypeEnum.C7 &&
                ClampsTypeI3 != ClampsTypeEnum.C7A &&
                ClampsTypeI3 != ClampsTypeEnum.F1 &&
                ClampsTypeI3 != ClampsTypeEnum.FSx &&
                ClampsTypeI3 != ClampsTypeEnum.FSxA &&
                ClampsTypeI3 != ClampsTypeEnum.FSXx &&
                ClampsTypeI3 != ClampsTypeEnum.Fx1 &&
                ClampsTypeI3 != ClampsTypeEnum.Fx6 &&
                ClampsTypeI3 != ClampsTypeEnum.FXA &&
                ClampsTypeI3 != ClampsTypeEnum.FxA1 &&
                ClampsTypeI3 != ClampsTypeEnum.FxA6)
                return;

            // IN accepts the same types as I2, including CurrentCalculated.
            if ((int)ClampsTypeIN != 0 &&
                ClampsTypeIN != ClampsTypeEnum.AUTO &&
                ClampsTypeIN != ClampsTypeEnum.C4 &&
                ClampsTypeIN != ClampsTypeEnum.C4A &&
                ClampsTypeIN != ClampsTypeEnum.C5 &&
                ClampsTypeIN != ClampsTypeEnum.C5A &&
                ClampsTypeIN != ClampsTypeEnum.C6 &&
                ClampsTypeIN != ClampsTypeEnum.C6A &&
                ClampsTypeIN != ClampsTypeEnum.C7 &&
                ClampsTypeIN != ClampsTypeEnum.C7A &&
                ClampsTypeIN != ClampsTypeEnum.F1 &&
                ClampsTypeIN != ClampsTypeEnum.FSx &&
                ClampsTypeIN != ClampsTypeEnum.FSxA &&
                ClampsTypeIN != ClampsTypeEnum.FSXx &&
                ClampsTypeIN != ClampsTypeEnum.Fx1 &&
                ClampsTypeIN != ClampsTypeEnum.Fx6 &&
                ClampsTypeIN != ClampsTypeEnum.FXA &&
                ClampsTypeIN != ClampsTypeEnum.FxA1 &&
                ClampsTypeIN != ClampsTypeEnum.FxA6 &&
                ClampsTypeIN != ClampsTypeEnum.CurrentCalculated)
                return;

            // The flag byte sits at the same offset as in Rev5 to Rev7, where GetBufferRev8 writes
            // it back.
            ms.Position = 407;

            var byteN = sourceReader.ReadByte();
            if ((byteN & 2) == 2)
                VoltageNPe = true;
            else
                VoltageNPe = false;

            // This reads a single byte at 413 even though GetBufferRev8 writes a four-byte int
            // there, so only the low byte of that int is compared with 40, 50 and 65.
            ms.Position = 413;
            var byte_ = sourceReader.ReadByte();
            switch (byte_)
            {
                case 40:
                    HarmonicCount = HarmonicCountEnum.Count40;
                    break;
                case 50:
                    HarmonicCount = HarmonicCountEnum.Count50;
                    break;
                case 65:
                    HarmonicCount = HarmonicCountEnum.Count65;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
