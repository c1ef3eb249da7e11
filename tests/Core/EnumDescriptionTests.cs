/*
 * Checks that an enum value's text comes from a resource string first, then from a Description
 * attribute, then from its name, and that the reverse lookup maps a description back to its value.
 */
using Telbetor.Devices.ElvaLix.Enum;
using Telbetor.Enums;
using Telbetor.Utilities;
using Xunit;

namespace Telbetor.Tests.Core
{
    public class EnumDescriptionTests
    {
        [Fact]
        public void DescriptionsComeFromResourcesThenDescriptionAttributesThenNames()
        {
            Assert.Equal("Missing", SymbolsFailed.Missing.GetDescription());
            Assert.Equal(new[] { "Missing", "Excessive" }, EnumExtensions.GetDescriptions(typeof(SymbolsFailed)));
            Assert.Equal("Main measureboard", MeasureBoard.MB.GetDescription());
            Assert.Equal("kilo", UnitPrefixEnum.kilo.GetDescription());

            Assert.Equal(MeasureBoard.CU, EnumExtensions.GetValueFromDescription<MeasureBoard>("EV charger tester expansion board"));
            Assert.Equal(UnitPrefixEnum.mega, EnumExtensions.GetValueFromDescription<UnitPrefixEnum>("mega"));
            // The reverse lookup matches descriptions only, so the bare member name CU throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => EnumExtensions.GetValueFromDescription<MeasureBoard>("CU"));
        }
    }
}
