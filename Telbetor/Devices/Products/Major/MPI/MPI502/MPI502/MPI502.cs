/*
 * Defines the MPI502 product on the MPI502 pattern with its serial controller, id 0x03 and name.
 * It exposes RCD current generation by passing each call, with its arguments unchanged, to
 * Realizer.
 */
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Interfaces;

namespace Telbetor.Devices.Products.Major.MPI.MPI502.MPI502
{   
    [ComponentDataStoragePlace(nameof(MPI502))]
    public class MPI502 : MPI502Pattern<MPI502SerialController>, IRcdGenerator
    {
        public override int DeviceSystemId => 0x03;
        public override string Name => Resources.MPI502;

        #region IRcdGenerator Members
        public void GenerateRcdCurrent(byte current) => Realizer.GenerateRcdCurrent(current);
        public void CheckGenerateCalibrationRcdCurrent() => Realizer.CheckGenerateCalibrationRcdCurrent();
        /// <summary>
        /// No checks are made here on signal type, range or multiplier; they go to Realizer as
        /// given.
        /// </summary>
        public void GenerateTestRcdCurrent(SignalType signalType, RcdCurrentRange currentRange, RCDMultiplier multiplierType)
           => Realizer.GenerateTestRcdCurrent(signalType, currentRange, multiplierType);
        #endregion IRcdGenerator Members
    }
}
