/*
 * Holds a pair of calibration dates, last and next, fixed at construction and exposed as read-only
 * properties.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers
{
    public class CalibrationDateContainer
    {
        public CalibrationDateContainer(DateTime lastCalibration, DateTime nextCalibration)
        {
            LastCalibration = lastCalibration;
            NextCalibration = nextCalibration;
        }

        public DateTime LastCalibration { get; private set; }
        public DateTime NextCalibration { get; private set; }
    }
}
