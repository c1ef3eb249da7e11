/*
 * Checks the rules that decide whether a character typed at a caret position keeps a field valid.
 * It also checks the whole-text email and phone formats, the credential password round trip and
 * file path validation. The key-press cases are table driven: the row's rule name picks a delegate
 * from a dictionary, so a new rule needs one entry there plus its rows.
 */
using Telbetor.Diagnostics;
using Telbetor.Security;
using Xunit;

namespace Telbetor.Tests.Core
{
    public class ValidationTests
    {
        // Key-press rules: the character typed at the caret, the text before it, accepted or not.
        [Theory]
        [InlineData("Int", '-', "", 0u, true)]
        [InlineData("Int", '5', "-1", 2u, true)]
        [InlineData("Int", 'x', "12", 2u, false)]
        [InlineData("Int", '0', "214748364", 9u, true)]
        [InlineData("Int", '8', "214748364", 9u, false)]
        [InlineData("Int", '\b', "12", 2u, true)]
        [InlineData("Decimal", 'E', "12", 2u, true)]
        [InlineData("Decimal", '-', "12E", 3u, true)]
        [InlineData("Decimal", 'x', "12", 2u, false)]
        [InlineData("DecimalSi", 'k', "4.7", 3u, true)]
        [InlineData("Byte", '5', "25", 2u, true)]
        [InlineData("Byte", '6', "25", 2u, false)]
        [InlineData("Byte", '3', "25", 0u, false)]
        [InlineData("UShort", '-', "", 0u, false)]
        [InlineData("Phone", '+', "", 0u, true)]
        [InlineData("Phone", '4', "+", 1u, true)]
        [InlineData("Phone", '1', "+48600700800", 12u, false)]
        [InlineData("Serial", 'B', "A", 1u, true)]
        [InlineData("Serial", 'C', "AB", 2u, false)]
        [InlineData("Serial", '6', "AB123", 5u, true)]
        [InlineData("Serial", '7', "AB1234", 6u, false)]
        [InlineData("Email", '@', "", 0u, false)]
        [InlineData("Email", '@', "jan", 3u, true)]
        [InlineData("Email", '@', "jan@x", 5u, false)]
        public void KeyPressRulesKeepTheTextValid(string rule, char character, string text, uint caret, bool accepted)
        {
            // Each lambda closes over the row's arguments, so only the chosen rule runs. Rows mark
            // the limits: Int accepts '0' after 214748364, since 2147483640 fits Int32, but
            // rejects '8' because 2147483648 overflows. Byte takes 255 but not 256, and '3' at
            // caret 0 would make 325. Serial takes two letters then digits, six characters at
            // most. Email allows a single '@', and never first.
            var rules = new Dictionary<string, Func<bool>>
            {
                ["Int"] = () => ValidationRules.IntCharCorrect(character, text, caret),
                ["Decimal"] = () => ValidationRules.DecimalCharCorrect(character, text, caret),
                ["DecimalSi"] = () => ValidationRules.DecimalCharCorrect(character, text, caret, true),
                ["Byte"] = () => ValidationRules.ByteCharCorrect(character, text, caret),
                ["UShort"] = () => ValidationRules.UShortCharCorrect(character, text, caret),
                ["Phone"] = () => ValidationRules.PhoneNumberCharCorrect(character, text, caret),
                ["Serial"] = () => ValidationRules.NormalSerialNumberCorrect(character, text, caret),
                ["Email"] = () => ValidationRules.EmailAddressCharCorrect(character, text, caret)
            };
            // A rule name missing from the dictionary throws KeyNotFoundException.
            Assert.Equal(accepted, rules[rule]());
        }

        [Theory]
        [InlineData("jan.kowalski@example.pl", true)]
        [InlineData("jan.kowalski", false)]
        [InlineData("+48 12 345-67-89", true)]
        [InlineData("600 700 800", true)]
        [InlineData("600 700 80", false)]
        [InlineData("", true)]
        public void FormatRulesAcceptAnEmptyFieldOrAWholeAddressOrNumber(string text, bool valid)
        {
            // Text with '@' or '.' goes to the email check and everything else goes to the phone
            // check, so the empty row tests that an empty phone field is accepted.
            Assert.Equal(valid, text.Contains("@") || text.Contains(".") ? ValidationRules.EmailAddressFormatCorrect(text) : ValidationRules.PhoneNumberFormatCorrect(text));
        }

        [Fact]
        public void CredentialsKeepThePasswordAndPathsAreChecked()
        {
            using (var credentials = new UserCredentials { UserName = "operator" })
            {
                // Non-ASCII text and spaces must survive the round trip, and encrypting again
                // replaces the stored password.
                credentials.EncryptPassword("Zażółć 123!");
                Assert.Equal("Zażółć 123!", credentials.DecryptPassword());
                credentials.EncryptPassword("second");
                Assert.Equal("second", credentials.DecryptPassword());
            }

            Assert.True(ValidateFilePath.ValidatePath("/tmp/report.csv"));
            Assert.False(ValidateFilePath.ValidatePath(string.Empty));
            Assert.False(ValidateFilePath.ValidatePath(null));
            // An embedded NUL makes a path invalid, as do empty and null.
            Assert.False(ValidateFilePath.ValidatePath("report\0.csv"));
        }
    }
}
