/*
 * Parses the 264-byte TDR43X measurement-board setup block into a counters sub-container, the next
 * and last calibration day counts since 2000, reserved bytes and a CRC, and exposes selected
 * values as value and label pairs for display. Fields are read in sequence with little-endian
 * BinaryReader calls, so their order in the constructor is the block layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.MeasBoard;

public class TDR43XMeasBoardSetupContainer : SetupContainerBase
{
    #region Public

    /// <summary>
    /// A null frame gives an empty instance, with counters built from null and the other fields
    /// left at their defaults; a frame of any length other than Size throws.
    /// </summary>
    public TDR43XMeasBoardSetupContainer(byte[] frame)
    {
        if (frame == null)
        {
            CountersContainer = new TDR43XMeasBoardCountersContainer(null);
            return;
        }
        if (frame.Length != Size)
            throw new ArgumentOutOfRangeException();

        var ms = new MemoryStream();
        var br = new BinaryReader(ms);
        var bw = new BinaryWriter(ms);
        bw.Write(frame); //Рамка к потоку.
        ms.Position = 0; //Установить курсор в начало.
        CountersContainer = new TDR43XMeasBoardCountersContainer(br.ReadBytes(TDR43XMeasBoardCountersContainer.Size));

        // The fields after the counters block take 2 + 2 + 210 + 2 + 8 = 224 bytes of the 264.
        TimeOfNextCalibrationDaysFrom2000 = br.ReadUInt16();
        TimeOfLastCalibrationDaysFrom2000 = br.ReadUInt16();
        Free00 = br.ReadBytes(210);
        CRC = br.ReadUInt16();
        Free01 = br.ReadBytes(8);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Hides the base Size with 264, the length that GetSetup reads in chunks.
    /// </summary>
    public static new int Size => 264;

    public TDR43XMeasBoardCountersContainer CountersContainer { get; set; }

	#endregion
	private List<Tuple<object, string>> CreateValuesToShowList()
	{
		var list = new List<Tuple<object, string>>
		{
			new(TimeOfNextCalibrationDaysFrom2000, "TimeOfNextCalibrationDaysFrom2000"),
			new(TimeOfLastCalibrationDaysFrom2000, "TimeOfLastCalibrationDaysFrom2000"),
			new(CountersContainer.NumberOfPowersUp, "NumberOfPowersUp"),
		};
		return list;
	}
	/// <summary>
	/// Rebuilt on each read, so it reflects the current property values; NumberOfPowersUp comes
	/// from CountersContainer, which both constructor paths set.
	/// </summary>
	public override List<Tuple<object, string>> ValuesToShow => this.CreateValuesToShowList();
}
