/*
 * Stores one self-test outcome: the measured value, its allowed minimum and maximum, a pass or
 * fail flag and the test it belongs to.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers
{
    public class SelfTestResult
    {
        /// <summary>
        /// With no data, every value is NaN and the result is FAIL, so an unfilled entry never
        /// reads as a pass. The test name falls back to the battery test.
        /// </summary>
        public SelfTestResult()
        {
            MinValue = Single.NaN;
            ResultValue = Single.NaN;
            MaxValue = Single.NaN;
            Result = SelfTestFlagResult.FAIL;
            SelfTestEnumName = SelfTestMPI506.SELF_TEST_BATTERY;
        }

        public SelfTestResult(float resultValue, float minValue, float maxValue, SelfTestMPI506 selfTestName, SelfTestFlagResult result)
        {
            MinValue = minValue;
            ResultValue = resultValue;
            MaxValue = maxValue;
            SelfTestEnumName = selfTestName;
            Result = result;
        }

        /// <summary>
        /// This overload leaves SelfTestEnumName at the enum's zero value. The name can be set
        /// afterwards through its public setter.
        /// </summary>
        public SelfTestResult(float resultValue, float minValue, float maxValue, SelfTestFlagResult result)
        {
            MinValue = minValue;
            ResultValue = resultValue;
            MaxValue = maxValue;
            Result = result;
        }

        public float ResultValue { get; private set; }
        public SelfTestFlagResult Result { get; private set; }
        public float MinValue { get; private set; }
        public float MaxValue { get; private set; }
        public SelfTestMPI506 SelfTestEnumName { get; set; }
    }
}
