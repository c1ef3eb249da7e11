/*
 * Decodes a fixed 16-byte record into four one-byte accessory identifiers and four unsigned 16-bit
 * readings; the parameterless constructor leaves every value at zero so callers can fill the
 * properties by hand.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Containers
{
	public class Accessories
	{
		public Accessories()
		{ }

		public byte Accessory1Id
		{
			get; set;
		}
		public byte Accessory2Id
		{
			get; set;
		}
		public byte Accessory3Id
		{
			get; set;
		}
		public byte Accessory4Id
		{
			get; set;
		}

		public ushort Accessory1Adc
		{
			get; set;
		}
		public ushort Accessory2Adc
		{
			get; set;
		}
		public ushort Accessory3Adc
		{
			get; set;
		}
		public ushort Accessory4Adc
		{
			get; set;
		}

		public Accessories(byte[] buffer)
		{
			var ms = new System.IO.MemoryStream();
			var br = new System.IO.BinaryReader(ms);
			var bw = new System.IO.BinaryWriter(ms);

			bw.Write(buffer);
			// Writing leaves the stream positioned at its end, so it is rewound before the reader
			// starts at byte 0.
			ms.Position = 0;

			Accessory1Id = br.ReadByte();
			Accessory2Id = br.ReadByte();
			Accessory3Id = br.ReadByte();
			Accessory4Id = br.ReadByte();

			// Bytes 4 to 7 are read and discarded, so the readings start at offset 8.
			br.ReadByte();
			br.ReadByte();
			br.ReadByte();
			br.ReadByte();

			// BinaryReader reads little-endian, e.g. bytes 0x34 0x12 give 0x1234; a buffer shorter
			// than 16 bytes throws EndOfStreamException, and extra bytes are ignored.
			Accessory1Adc = br.ReadUInt16();
			Accessory2Adc = br.ReadUInt16();
			Accessory3Adc = br.ReadUInt16();
			Accessory4Adc = br.ReadUInt16();
		}
	}
}
