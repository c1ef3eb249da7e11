using System.Text.RegularExpressions;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Major.MPI.MPI502.MPI502;
using Telbetor.Devices.Products.Major.MPI.MPI506;
using Telbetor.Devices.Products.Major.MPI.MPI51X.MeasBoard;
using Telbetor.Devices.Products.Major.MPI.MPI520;
using Telbetor.Devices.Products.Major.MPI.MPI525;
using Telbetor.Devices.Products.Major.MPI.MPI535;
using Telbetor.Devices.Products.Major.MPI.MPI536;
using Telbetor.Devices.Products.Major.MPI.MPI540;
using Xunit;

namespace Telbetor.Tests.MPI
{
    /// <summary> The name-to-location tables calibration goes through. </summary>
    public class CoefficientTableTests
    {
        /// <summary> Names that stand for the slot of another set, as the tables say. </summary>
        private static readonly string[] s_Aliases = { "NOT_USED_01", "CAL_VERSION", "COEF_CONST_UGS_AMP_GAIN_FQA11N90C" };

        /// <summary>
        /// FS and Modbus meters number their calibration slots: the _A/_B/_C names of one set
        /// share a slot, no two sets share one, and the slots run from 0 without a gap.
        /// </summary>
        [Theory]
        [InlineData("MPI-520", 0x86, null)]
        [InlineData("MPI-525", 0x7C, null)]
        [InlineData("MPI-535", 0xA9, null)]
        [InlineData("MPI-536", 0xCA, 169)]
        [InlineData("MPI-540", 0xAA, null)]
        public void EachSetHasASlotOfItsOwnAndNoSlotIsLeftOut(string meter, int slots, int? unused)
        {
            var sets = Sets(Table(meter));

            Assert.All(sets, set => Assert.Single(set.Value));
            Assert.Equal(sets.Count, sets.Values.Select(x => x[0]).Distinct().Count());
            Assert.Equal(Enumerable.Range(0, slots).Where(x => x != unused), sets.Values.Select(x => (int)x[0]).OrderBy(x => x));
        }

        /// <summary>
        /// Eeprom meters keep each coefficient as a 4-byte float at a byte address: the B of a pair
        /// follows its A, no two values overlap, all lie in the meter's memory.
        /// </summary>
        [Theory]
        [InlineData("MPI-502")]
        [InlineData("MPI-506")]
        [InlineData("MPI-51X MB")]
        public void EachCoefficientHasFourBytesOfItsOwn(string meter)
        {
            var table = Table(meter);
            var addresses = table.Where(x => !s_Aliases.Contains(x.Key)).Select(x => (int)x.Value).OrderBy(x => x).ToList();

            Assert.All(table.Where(x => x.Key.EndsWith("_A") && table.ContainsKey(x.Key.Substring(0, x.Key.Length - 1) + "B")),
                pair => Assert.Equal(pair.Value + 4, table[pair.Key.Substring(0, pair.Key.Length - 1) + "B"]));
            Assert.All(addresses.Zip(addresses.Skip(1), (a, b) => b - a), gap => Assert.True(gap >= 4));
            Assert.InRange(addresses.Last() + 4, 4, 0x8000);
        }

        /// <summary> The battery slot FS meters read their supply through is the battery set. </summary>
        [Fact]
        public void TheBatterySlotOfAnFsMeterIsItsBatterySet()
        {
            Assert.Equal(new MPI520SerialController().GetMemoryLocation("COEF_BATTERY_R0_A"), new MPI520SerialController().CoeffBatteryIndex);
            Assert.Equal(new MPI525SerialController().GetMemoryLocation("COEF_BATTERY_R0_A"), new MPI525SerialController().CoeffBatteryIndex);
        }

        /// <summary> The B coefficient a calibration setting writes is the pair of its A coefficient. </summary>
        [Fact]
        public void TheBCoefficientOfEachCalibrationSettingPairsItsA()
        {
            var board = new MPI51XMeasBoard();
            foreach (CommonMeterCalibrationSetting setting in Enum.GetValues(typeof(CommonMeterCalibrationSetting)))
            {
                string a;
                try
                {
                    a = board.CoeffAName(setting);
                }
                catch (NotImplementedException)
                {
                    continue;
                }
                Assert.Equal(a.Substring(0, a.Length - 1) + "B", board.CoeffBName(setting));
            }
        }

        private static Dictionary<string, List<ushort>> Sets(Dictionary<string, ushort> table) =>
            table.Where(x => !s_Aliases.Contains(x.Key))
                .GroupBy(x => Regex.Replace(x.Key, "_[ABC]$", string.Empty))
                .ToDictionary(x => x.Key, x => x.Select(y => y.Value).Distinct().ToList());

        private static Dictionary<string, ushort> Table(string meter)
        {
            switch (meter)
            {
                case "MPI-520": return new MPI520SerialController().DeviceParameterMemoryLocation;
                case "MPI-525": return new MPI525SerialController().DeviceParameterMemoryLocation;
                case "MPI-535": return new MPI535SerialController().DeviceParameterMemoryLocation;
                case "MPI-536": return new MPI536SerialController().DeviceParameterMemoryLocation;
                case "MPI-540": return new MPI540SerialController().DeviceParameterMemoryLocation;
                case "MPI-502": return new MPI502SerialController().DeviceParameterMemoryLocation;
                case "MPI-506": return new MPI506PatternSerialController().DeviceParameterMemoryLocation;
                case "MPI-51X MB": return new MPI51XMeasBoardSerialController().DeviceParameterMemoryLocation;
            }
            throw new ArgumentOutOfRangeException(nameof(meter));
        }
    }
}
