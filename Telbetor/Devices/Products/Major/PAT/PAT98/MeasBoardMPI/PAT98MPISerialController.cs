/*
 * Decides whether an RCD test, described by MeasureType and the FlagsType bit mask, is allowed on
 * the PAT-98 measurement board. The checks run in a fixed order: a rated-current flag must be
 * present, several flags reject at once, and then combinations specific to the RcdTa, RcdIa or
 * RcdRe measure types are refused. Any other measure type passes once it clears the first two
 * checks.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.PAT.PAT9XMPI;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoardMPI
{
    /// <summary>
    /// Overrides only the RCD current check of PAT9XMPIPatternSerialController.
    /// </summary>
    [ComponentDataStoragePlace("PAT98MPISerialController")]
    [ComponentDescription("CID_PAT98MPISerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Os)]
    public class PAT98MPISerialController : PAT9XMPIPatternSerialController
    {
        #region bool IsAllowedValueCurrentRcd(TestParameters testParameter)

        /// <summary>
        /// Проверка значения RCD тока на текущие значения.
        /// </summary>
        /// <param name="testParameter"></param>
        /// <returns></returns>
        public override bool IsAllowedValueCurrentRcd(TestParameters testParameter)
        {
            // At least one of the six rated currents (10, 15, 30, 100, 300 or 500 mA) must be set.
            // Flags holding only Rcd1000mA_V2 already fail here.
            if ((testParameter.FlagsType & (ulong)(MeasureFlagsType.Rcd10mA_V2 | MeasureFlagsType.Rcd15mA_V2 |
                                                 MeasureFlagsType.Rcd30mA_V2 | MeasureFlagsType.Rcd100mA_V2 | 
                                                 MeasureFlagsType.Rcd300mA_V2 | 
                                                 MeasureFlagsType.Rcd500mA_V2)) == 0)
            {
                return false;
            }

            // Any single flag from this mask rejects the test, even when a valid rated current is
            // also set.
            if ((testParameter.FlagsType & (ulong)(MeasureFlagsType.NormEv62955_V2 | MeasureFlagsType.NormEv62752_V2 | 
                                                 MeasureFlagsType.Rcd1000mA_V2 | 
                                                 MeasureFlagsType.RcdWaveBiasPlusWithOffset_V2 | MeasureFlagsType.RcdWaveBiasMinusWithOffset_V2)) > 0)
            {
                return false;
            }

            if (testParameter.MeasureType == MeasureType.RcdTa)
            {
                // RcdTa rejects 500 mA with a bias or DC waveform at multiplier 1.
                if ((testParameter.FlagsType & (ulong)MeasureFlagsType.Rcd500mA_V2) > 0 && (testParameter.FlagsType & (ulong)(MeasureFlagsType.RcdWaveBiasPlus_V2 | MeasureFlagsType.RcdWaveBiasMinus_V2 | MeasureFlagsType.RcdDcPlus_V2 | MeasureFlagsType.RcdDcMinus_V2)) > 0 && (testParameter.FlagsType & (ulong)MeasureFlagsType.RcdTAMul1_V2) > 0)
                {
                    return false;
                }

                // Multipliers 2 and 5 are refused for 300 and 500 mA, whatever the waveform.
                if ((testParameter.FlagsType & (ulong)(MeasureFlagsType.Rcd300mA_V2 | MeasureFlagsType.Rcd500mA_V2)) > 0 && (testParameter.FlagsType & (ulong)(MeasureFlagsType.RcdTAMul2_V2 | MeasureFlagsType.RcdTAMul5_V2)) > 0)
                {
                    return false;
                }

                // At 100 mA, multiplier 5 is refused with bias or DC waveforms. For example, 30 mA
                // with DC plus and multiplier 5 passes every RcdTa rule.
                if ((testParameter.FlagsType & (ulong)(MeasureFlagsType.RcdWaveBiasPlus_V2 | MeasureFlagsType.RcdWaveBiasMinus_V2 | MeasureFlagsType.RcdDcPlus_V2 | MeasureFlagsType.RcdDcMinus_V2)) > 0 && (testParameter.FlagsType & (ulong)MeasureFlagsType.RcdTAMul5_V2) > 0 && (testParameter.FlagsType & (ulong)MeasureFlagsType.Rcd100mA_V2) > 0)
                {
                    return false;
                }
            }
            else if (testParameter.MeasureType == MeasureType.RcdIa)
            {
                // RcdIa refuses 500 mA with a bias waveform, while 300 mA with bias plus passes.
                if ((testParameter.FlagsType & (ulong)MeasureFlagsType.Rcd500mA_V2) > 0 && (testParameter.FlagsType & (ulong)(MeasureFlagsType.RcdWaveBiasPlus_V2 | MeasureFlagsType.RcdWaveBiasMinus_V2)) > 0)
                {
                    return false;
                }

                // DC waveforms are refused at 300 or 500 mA, so 500 mA with DC minus fails here.
                if ((testParameter.FlagsType & (ulong)(MeasureFlagsType.Rcd300mA_V2 | MeasureFlagsType.Rcd500mA_V2)) > 0 && (testParameter.FlagsType & (ulong)(MeasureFlagsType.RcdDcPlus_V2 | MeasureFlagsType.RcdDcMinus_V2)) > 0)
                {
                    return false;
                }
            }
            else if (testParameter.MeasureType == MeasureType.RcdRe)
            {
                // RcdRe allows the 12.5 V UL flag only when the selective flag is also set.
                if ((testParameter.FlagsType & (ulong)MeasureFlagsType.RcdUl12_5V_V2) > 0 && (testParameter.FlagsType & (ulong)MeasureFlagsType.RcdSelective_V2) == 0)
                {
                    return false;
                }
            }

            // No rule rejected the flags.
            return true;
        }
        #endregion
    }
}
