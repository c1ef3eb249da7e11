/*
 * Serial controller for the MPI-51X measurement board that adds device-specific checks on top of
 * the inherited MPIMP1 protocol. The constructor rebuilds DeviceParameterMemoryLocation from the
 * Coefficients enum. SetEvent validates RCD parameters and adds IMD flag bits before handing the
 * test to SerialCommunication. GetAllTestParameters runs discovery, reads the tests back and
 * rewrites IMD entries with fixed setpoints and limits.
 */
namespace Telbetor.Devices.Products.Major.MPI.MPI51X.MeasBoard
{
    using System;
    using System.Collections.Generic;

    using Telbetor.ComponentModel;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
    using Telbetor.Devices.Products.Major.MPI.MPIMP1;
    using Telbetor.SF;

    [ComponentDataStoragePlace("MPI51XMBSerialController")]
    [ComponentDescription("CID_MPI51XMBSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.EveryTime)]
    public class MPI51XMeasBoardSerialController : MPIMP1PatternSerialController<MPI51XSerialPortCommunication<MPI51XMBFrameBuilder>, MPI51XMBFrameBuilder>
    {
        public MPI51XMeasBoardSerialController()
        {
            // The collection is cleared first, so that after construction it holds only the
            // Coefficients entries, whatever the base class put there.
            this.DeviceParameterMemoryLocation.Clear();
            foreach (var member in Enum.GetValues(typeof(Coefficients)))
            {
                // Each key is the member name from Enum.GetName, and each value is the member's
                // number cast to ushort. Two members sharing one value would produce the same name
                // twice.
                this.DeviceParameterMemoryLocation.Add(Enum.GetName(typeof(Coefficients), member), (ushort)(Coefficients)member);
            }
        }

        /// <summary>
        /// Returns the 7 characters starting at index 10, so "ABCDEFGHIJ1234567" yields "1234567".
        /// Any name shorter than 17 characters throws ArgumentOutOfRangeException.
        /// </summary>
        public override string DeviceNameSubString(string deviceName) => deviceName.Substring(10, 7);

        /// <summary>
        /// Loads the fake device's default protocol profile: fake measurement 67 set to 94.
        /// </summary>
        public void SetDefaultProtocol() => FakeMeasurementWrite(67, 94.0f);

        public override List<string> MeterDeviceNames => MPI51XConsts.MPI51XMeterDeviceNames;

        public override List<string> MeterHwTypes => new List<string> { "2430", "FAKE" };

        /// <summary>
        /// Returns false for rejected flag combinations. At least one current or norm bit from mask
        /// must be set; then RcdTa, RcdIa and RcdRe each apply their own exclusion rules, and any
        /// other measure type passes once the mask test succeeds.
        /// </summary>
        public override bool IsAllowedValueCurrentRcd(TestParameters testParameter)
        {
            var mask = MeasureFlagsType.Rcd10mA_V2 | MeasureFlagsType.Rcd15mA_V2 | MeasureFlagsType.Rcd30mA_V2 | MeasureFlagsType.Rcd100mA_V2 | MeasureFlagsType.Rcd300mA_V2 | MeasureFlagsType.Rcd500mA_V2 | MeasureFlagsType.NormEv62955_V2 | MeasureFlagsType.NormEv62752_V2 | MeasureFlagsType.Rcd1000mA_V2;

            var flagsType = testParameter.FlagsType;
            // ipmFlags gathers the four wave-bias bits and dcFlags the two DC polarity bits. The
            // rules below read (ipmFlags | dcFlags) != 0 as "any biased or DC waveform".
            ulong ipmFlags = flagsType & (MeasureFlagsType.RcdWaveBiasPlus_V2 | MeasureFlagsType.RcdWaveBiasMinus_V2 | MeasureFlagsType.RcdWaveBiasPlusWithOffset_V2 | MeasureFlagsType.RcdWaveBiasMinusWithOffset_V2);
            ulong dcFlags = flagsType & (MeasureFlagsType.RcdDcPlus_V2 | MeasureFlagsType.RcdDcMinus_V2);
            if ((flagsType & mask) == 0)
            {
                return false;
            }

            switch (testParameter.MeasureType)
            {
                case MeasureType.RcdTa:
                    // A norm flag requires a DC polarity. For example, Rcd30mA_V2 | NormEv62955_V2
                    // without RcdDcPlus_V2 or RcdDcMinus_V2 returns false here.
                    if ((flagsType & (MeasureFlagsType.NormEv62955_V2 | MeasureFlagsType.NormEv62752_V2)) != 0 && dcFlags == 0)
                    {
                        return false;
                    }

                    // The next seven rules bar current/multiplier/waveform combinations. At 1000
                    // mA: x1 and x0.5 with bias or DC, and x2 always. At 300, 500 or 1000 mA: x5.
                    // At 500 mA: x2 with bias or DC, and x0.5 with DC. At 300 mA: x2 with DC.
                    if ((flagsType & MeasureFlagsType.Rcd1000mA_V2) != 0 && (ipmFlags | dcFlags) != 0 && (flagsType & MeasureFlagsType.RcdTAMul1_V2) != 0)
                    {
                        return false;
                    }

                    if ((flagsType & (MeasureFlagsType.Rcd300mA_V2 | MeasureFlagsType.Rcd500mA_V2 | MeasureFlagsType.Rcd1000mA_V2)) != 0 && (flagsType & MeasureFlagsType.RcdTAMul5_V2) != 0)
                    {
                        return false;
                    }

                    if ((flagsType & (MeasureFlagsType.Rcd1000mA_V2)) != 0 && (flagsType & MeasureFlagsType.RcdTAMul2_V2) != 0)
                    {
                        return false;
                    }

                    if ((flagsType & (MeasureFlagsType.Rcd500mA_V2)) != 0 && ((flagsType & MeasureFlagsType.RcdTAMul2_V2) != 0) && (ipmFlags | dcFlags) != 0)
                    {
                        return false;
                    }

                    if ((flagsType & (MeasureFlagsType.Rcd300mA_V2)) != 0 && ((flagsType & MeasureFlagsType.RcdTAMul2_V2) != 0) && dcFlags != 0)
                    {
                        return false;
                    }

                    if ((flagsType & (MeasureFlagsType.Rcd1000mA_V2)) != 0 && ((flagsType & (MeasureFlagsType.RcdTAMul1_V2 | MeasureFlagsType.RcdTAMul0_5_V2)) != 0) && (ipmFlags | dcFlags) != 0)
                    {
                        return false;
                    }

                    if ((flagsType & (MeasureFlagsType.Rcd500mA_V2)) != 0 && ((flagsType & (MeasureFlagsType.RcdTAMul0_5_V2)) != 0) && dcFlags != 0)
                    {
                        return false;
                    }

                    // Multipliers x10, x33 and x50 are accepted only together with a norm flag.
                    if ((flagsType & (MeasureFlagsType.RcdTAMul10_V2 | MeasureFlagsType.RcdTAMul33_V2 | MeasureFlagsType.RcdTAMul50_V2)) != 0 && (flagsType & (MeasureFlagsType.NormEv62955_V2 | MeasureFlagsType.NormEv62752_V2)) == 0)
                    {
                        return false;
                    }

                    // NormEv62955 needs x1, x10 or x33, and NormEv62752 (next rule) needs x1, x10
                    // or x50. So NormEv62955 with only x50 passes the previous rule but fails
                    // here.
                    if ((flagsType & (MeasureFlagsType.RcdTAMul1_V2 | MeasureFlagsType.RcdTAMul10_V2 | MeasureFlagsType.RcdTAMul33_V2)) == 0 && (flagsType & MeasureFlagsType.NormEv62955_V2) != 0)
                    {
                        return false;
                    }

                    if ((flagsType & (MeasureFlagsType.RcdTAMul1_V2 | MeasureFlagsType.RcdTAMul10_V2 | MeasureFlagsType.RcdTAMul50_V2)) == 0 && (flagsType & MeasureFlagsType.NormEv62752_V2) != 0)
                    {
                        return false;
                    }

                    break;
                case MeasureType.RcdIa:
                    if ((flagsType & (MeasureFlagsType.NormEv62955_V2 | MeasureFlagsType.NormEv62752_V2)) != 0 && dcFlags == 0)
                    {
                        return false;
                    }

                    // RcdIa keeps the norm/DC rule and also bars 1000 mA with any bias or DC
                    // waveform.
                    if ((flagsType & (MeasureFlagsType.Rcd1000mA_V2)) != 0 && (ipmFlags | dcFlags) != 0)
                    {
                        return false;
                    }

                    break;
                case MeasureType.RcdRe:
                    // For RcdRe, RcdUl12_5V_V2 is allowed only together with RcdSelective_V2.
                    if ((flagsType & (MeasureFlagsType.RcdUl12_5V_V2)) != 0 && (flagsType & (MeasureFlagsType.RcdSelective_V2)) == 0)
                    {
                        return false;
                    }

                    break;
            }

            return true;
        }

        private static void ConvertImdParameterToFlagsType(TestParameters testParameters)
        {
            // The flags looked up from the setpoint's value and unit are ORed in, so existing bits
            // stay set and the caller's object is changed.
            testParameters.FlagsType |= Communication.Eeprom.Families.Mpi.MPI51X.IStatus.ImdParameterFlagsDictionary.GetFlags(testParameters.ParameterSetled.Value, testParameters.ParameterSetled.DeciPatUnit);
        }

        public override void SetEvent(Event eventPat, TestParameters testParameters)
        {
            // Only event 0 is validated and converted; every other event goes straight to
            // SerialCommunication.
            if (eventPat == 0)
            {
                if (testParameters.MeasureType == MeasureType.RcdIa || testParameters.MeasureType == MeasureType.RcdTa || testParameters.MeasureType == MeasureType.RcdRe)
                {
                    if (!this.IsAllowedValueCurrentRcd(testParameters))
                    {
                        // An invalid RCD combination aborts before anything is sent.
                        throw new System.InvalidOperationException();
                    }
                }

                if (testParameters.MeasureType == MeasureType.Imd)
                {
                    ConvertImdParameterToFlagsType(testParameters);
                }
            }

            base.SerialCommunication.SetEvent(eventPat, testParameters);
        }

        public override List<TestParameters> GetAllTestParameters()
        {
            // Discovery runs before the read, so every call to GetAllTestParameters also performs
            // discovery.
            this.ObtainDeviceDiscoveryParameters();
            var buffAll = this.SerialCommunication.GetAllTestParameters();
            var results = new List<TestParameters>();
            // Each entry is wrapped in a new TestParameters built from it, and the IMD rewrite
            // below edits these new objects.
            buffAll.ForEach(test => results.Add(new TestParameters(test)));
            ConvertImdTestParameters(results);
            return results;
        }

        private static void ConvertImdTestParameters(List<TestParameters> results)
        {
            foreach (var test in results)
            {
                if (test.MeasureType == MeasureType.Imd)
                {
                    var isImd = false;
                    // Only the bits under ImdMask select the mode. Exactly ImdR or exactly ImdI
                    // gets the fixed setpoint and limits below; any other masked value leaves the
                    // test unchanged.
                    if ((test.FlagsType & MeasureFlagsType.ImdMask) == MeasureFlagsType.ImdR)
                    {
                        test.ParameterSetled = new DeciPat(320000, DeciPatPrefix.kilo, DeciPatUnit.Ohm, 0);
                        test.ParameterMin = new DeciPat(5000, DeciPatPrefix.kilo, DeciPatUnit.Ohm, 0);
                        test.ParameterMax = new DeciPat(640000, DeciPatPrefix.kilo, DeciPatUnit.Ohm, 0);
                        isImd = true;
                    }
                    else if ((test.FlagsType & MeasureFlagsType.ImdMask) == MeasureFlagsType.ImdI)
                    {
                        test.ParameterSetled = new DeciPat(0.0125, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1);
                        test.ParameterMin = new DeciPat(0.001, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1);
                        test.ParameterMax = new DeciPat(0.0199, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1);
                        isImd = true;
                    }

                    if (isImd)
                    {
                        // AdditionalParameter is set only when one of the two IMD modes matched.
                        test.FlagsGlobal |= (uint)MeasureFlagsGlobal.AdditionalParameter;
                    }
                }
            }
        }
    }
}
