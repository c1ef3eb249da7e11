using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.IStatus
{
    /// <summary>
    /// The PAT-98 setup: the setups of its PAT, MPI and flash test boards. The calibration dates and
    /// CRC are the PAT measuring board's.
    /// </summary>
    public class PAT98Setup : SetupContainerBase
    {
        public PAT98Setup(SetupContainerBase measBoardSetup, SetupContainerBase mpiSetup, SetupContainerBase flashTestSetup)
        {
            MeasBoardSetup = measBoardSetup;
            MpiSetup = mpiSetup;
            FlashTestSetup = flashTestSetup;
            TimeOfNextCalibrationDaysFrom2000 = measBoardSetup.TimeOfNextCalibrationDaysFrom2000;
            TimeOfLastCalibrationDaysFrom2000 = measBoardSetup.TimeOfLastCalibrationDaysFrom2000;
            CRC = measBoardSetup.CRC;
        }

        public SetupContainerBase MeasBoardSetup { get; }

        public SetupContainerBase MpiSetup { get; }

        public SetupContainerBase FlashTestSetup { get; }

        /// <summary>
        /// The boards' values in the order PAT board, MPI board, flash test board, each name
        /// prefixed with its board.
        /// </summary>
        public override List<Tuple<object, string>> ValuesToShow =>
            MeasBoardSetup.ValuesToShow.Select(x => Tuple.Create(x.Item1, "MB." + x.Item2))
                .Concat(MpiSetup.ValuesToShow.Select(x => Tuple.Create(x.Item1, "MPI." + x.Item2)))
                .Concat(FlashTestSetup.ValuesToShow.Select(x => Tuple.Create(x.Item1, "FT." + x.Item2)))
                .ToList();
    }
}
