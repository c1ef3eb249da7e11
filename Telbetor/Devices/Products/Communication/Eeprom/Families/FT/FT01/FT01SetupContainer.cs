/*
 * Parses a fixed 264-byte setup frame in order: a counters block, two 16-bit calibration day
 * counts, a 210-byte free area, a CRC and 8 trailing bytes. ValuesToShow exposes selected values
 * for display. A null frame yields only an empty counters container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01;

public class FT01SetupContainer : SetupContainerBase
{
	public FT01SetupContainer(Byte[] frame)
	{
		if (frame == null)
		{
			CountersContainer = new FT01CountersContainer(null);
			return;
		}

		// Any other length throws before parsing.
		if (frame.Length != Size) throw new ArgumentOutOfRangeException();

		var arrStream = new MemoryStream();
		var br = new BinaryReader(arrStream);
		var bw = new BinaryWriter(arrStream);
		bw.Write(frame);
		// Writing leaves the stream at its end, so rewinding lets the reader start at the first
		// byte; values are read little-endian.
		arrStream.Position = 0;


		CountersContainer = new FT01CountersContainer(br.ReadBytes(FT01CountersContainer.Size));

		TimeOfNextCalibrationDaysFrom2000 = br.ReadUInt16();
		TimeOfLastCalibrationDaysFrom2000 = br.ReadUInt16();
		Free00 = br.ReadBytes(210);
		CRC =  br.ReadUInt16();
		Free01 = br.ReadBytes(8); 
	}

	public static int Size => 264;

	public FT01CountersContainer CountersContainer { get; set; }

	/// <summary>
	/// A new list is built on every ValuesToShow read, so it reflects current values.
	/// </summary>
	List<Tuple<Object, string>> CreateValuesToShowList()
	{
		return new List<Tuple<Object, string>>
		{
			new(TimeOfNextCalibrationDaysFrom2000, nameof(TimeOfNextCalibrationDaysFrom2000)),
			new(TimeOfLastCalibrationDaysFrom2000, nameof(TimeOfLastCalibrationDaysFrom2000)),
			new(CountersContainer.NumberOfPowersUp, nameof(CountersContainer.NumberOfPowersUp)),
			
		};
	}

	public override List<Tuple<Object, string>> ValuesToShow => CreateValuesToShowList();
}
