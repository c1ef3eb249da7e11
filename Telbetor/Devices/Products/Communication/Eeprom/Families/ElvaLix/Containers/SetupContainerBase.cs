/*
 * Abstract base for setup data: calibration days stored as counts from 2000, raw byte blocks and a
 * CRC field, with derived calibration dates and an abstract list for display.
 */
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public abstract class SetupContainerBase
{
    public ushort TimeOfNextCalibrationDaysFrom2000 { get; set; }

    public ushort TimeOfLastCalibrationDaysFrom2000 { get; set; }

    public byte[] Free00 { get; set; }
    public byte[] Free01 { get; set; }
    public byte[] Free02 { get; set; }
    public byte[] Free03 { get; set; }

    public ushort CRC { get; set; }

    /// <summary>
    /// Adds the stored day count to 1 Jan 2000; e.g. 366 gives 1 Jan 2001, since 2000 is a leap
    /// year, and 0 gives the base date itself.
    /// </summary>
    public DateTime LastCalibration
    {
        get { return new DateTime(2000, 1, 1) + TimeSpan.FromDays(TimeOfLastCalibrationDaysFrom2000); }
    }
    public DateTime NextCalibration
    {
        get { return new DateTime(2000, 1, 1) + TimeSpan.FromDays(TimeOfNextCalibrationDaysFrom2000); }
    }
    public abstract List<Tuple<object, string>> ValuesToShow { get; }
}
