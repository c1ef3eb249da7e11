using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telbetor.Security;

/// <summary>
/// Models dostępności znaków
/// </summary>
public static class ValidationRules
{
    /// <summary>
    /// Reguła dostępność znaków dla liczb dodatnich.
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool PositiveDecimalCharCorrect(char character, string fullText, uint cursorPosition)
    {
        // Every check is made on the text as it would read after the key press, so the caret
        // position decides where the character lands; a position past the end of fullText makes
        // Insert throw.
        decimal decimalValue = new();
        string temporaryFullText = fullText.Insert((int)cursorPosition, character.ToString());

        // The exponent test is skipped while an 'E' is being typed or a sign follows a trailing
        // 'E', since "1E" and "1E-" would fail to parse though they are valid prefixes.
        if (!char.IsControl(character) || fullText.Length != 0)
            if (!(fullText.Length > 0 &&
                  char.IsLetter(character) &&
                  char.ToUpper(character, CultureInfo.CurrentCulture) == 'E' &&
                  fullText.IndexOf('E') <= 0 &&
                  fullText.IndexOf('e') <= 0)
                &&
                !((character == '+' || character == '-') &&
                  fullText.Length > 0 &&
                  char.ToUpper(fullText.Last(), CultureInfo.CurrentCulture) == 'E'))
            {
                // Float style without a leading sign, with the current culture, accepts one decimal
                // separator and an exponent, so "1,5" passes only where the comma is the culture's
                // separator.
                if (!decimal.TryParse(temporaryFullText, NumberStyles.Float & ~NumberStyles.AllowLeadingSign,
                        CultureInfo.CurrentCulture, out decimalValue))
                    return char.IsControl(character);
            }

        return true;
    }

    /// <summary>
    /// Reguła dostępność znaków dla zwykłych liczb z przecinkiem(rozdzielone ,).
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool DecimalCharCorrect(char character, string fullText, uint cursorPosition)
    {
        decimal decimalValue = new();
        string temporaryFullText = fullText.Insert((int)cursorPosition, character.ToString());

        // A lone '-' in an empty box is let through without parsing, because "-" by itself is not
        // a number but starts a valid one.
        if (!(character == '-' && fullText.Length == 0))
            if (!(fullText.Length > 0 &&
                  char.IsLetter(character) &&
                  char.ToUpper(character, CultureInfo.CurrentCulture) == 'E' &&
                  fullText.IndexOf('E') <= 0 &&
                  fullText.IndexOf('e') <= 0)
                &&
                !((character == '+' || character == '-') &&
                  fullText.Length > 0 &&
                  char.ToUpper(fullText.Last(), CultureInfo.CurrentCulture) == 'E'))
            {
                if (!decimal.TryParse(temporaryFullText, NumberStyles.Float, CultureInfo.CurrentCulture,
                        out decimalValue))
                    return char.IsControl(character);
            }

        return true;
    }

    public static bool DecimalCharCorrect(char character, string fullText, uint cursorPosition, bool allowSiPrefix)
    {
        if (!allowSiPrefix)
            return DecimalCharCorrect(character, fullText, cursorPosition);

        decimal decimalValue = new();
        string temporaryFullText = fullText.Insert((int)cursorPosition, character.ToString());
        // The pattern is anchored, so the whole text must be a number with an optional SI prefix;
        // "12k" matches through the prefix group, while "12x" does not.
        var regex = new Regex("^[+\\-]?(?:0|[1-9]\\d*)(?:[\\,\\.]\\d*)?(?:[pnuμmcdhkMGT])?$");
        Match match = regex.Match(temporaryFullText);

        if (!(character == '-' && fullText.Length == 0))
            if (!(fullText.Length > 0 &&
                  char.IsLetter(character) &&
                  char.ToUpper(character, CultureInfo.CurrentCulture) == 'E' &&
                  fullText.IndexOf('E') <= 0 &&
                  fullText.IndexOf('e') <= 0)
                &&
                !((character == '+' || character == '-') &&
                  fullText.Length > 0 &&
                  char.ToUpper(fullText.Last(), CultureInfo.CurrentCulture) == 'E'))
            {
                // When plain parsing fails, the SI-prefix pattern has the last word; control keys
                // such as Backspace are still always accepted.
                if (!decimal.TryParse(temporaryFullText, NumberStyles.Float, CultureInfo.CurrentCulture,
                        out decimalValue))
                    if (!char.IsControl(character)) return match.Success;
            }

        return true;
    }

    /// <summary>
    /// Reguła dostępność znaków dla liczb całkowitych większych od zera .
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool UIntCharCorrect(char character, string fullText, uint cursorPosition)
    {
        // Unsigned parsing rejects '-', so a minus sign can never be typed; control characters
        // pass so editing keys keep working.
        return uint.TryParse(fullText.Insert((int)cursorPosition, character.ToString()),
                   out _)
               || char.IsControl(character);
    }

    /// <summary>
    /// Reguła dostępność znaków dla liczb całkowitych typu: bajt .
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool ByteCharCorrect(char character, string fullText, uint cursorPosition)
    {
        return byte.TryParse(fullText.Insert((int)cursorPosition, character.ToString()), out _)
               || char.IsControl(character);
    }

    /// <summary>
    /// Reguła dostępność znaków dla liczb całkowitych.
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool IntCharCorrect(char character, string fullText, uint cursorPosition)
    {
        int intValue = 0;
        string temporaryFullText = fullText.Insert((int)cursorPosition, character.ToString());

        // Signed integer rules allow a lone '-' only into empty text; anything else must parse
        // within the type's range, so a digit that would overflow is refused.
        if (!(character == '-' && fullText.Length == 0))
        {
            if (!int.TryParse(temporaryFullText, out intValue))
                return char.IsControl(character);
        }

        return true;
    }

    /// <summary>
    /// Reguła dostępność znaków dla liczb całkowitych typu Short.
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool ShortCharCorrect(char character, string fullText, uint cursorPosition)
    {
        short shortValue = 0;
        string temporaryFullText = fullText.Insert((int)cursorPosition, character.ToString());

        if (!(character == '-' && fullText.Length == 0))
        {
            if (!short.TryParse(temporaryFullText, out shortValue))
                return char.IsControl(character);
        }

        return true;
    }

    /// <summary>
    /// Reguła dostępność znaków dla liczb całkowitych większych od 0 typu UShort.
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool UShortCharCorrect(char character, string fullText, uint cursorPosition)
    {
        return ushort.TryParse(fullText.Insert((int)cursorPosition, character.ToString()),
                   out _)
               || char.IsControl(character);
    }

    /// <summary>
    /// Reguła dostępność znaków dla liczb całkowitych dłgich większych od 0
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool ULongCharCorrect(char character, string fullText, uint cursorPosition)
    {
        return ulong.TryParse(fullText.Insert((int)cursorPosition, character.ToString()),
                   out _)
               || char.IsControl(character);
    }

    /// <summary>
    /// Reguła dostępność znaków dla liczb całkowitych.
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool LongCharCorrect(char character, string fullText, uint cursorPosition)
    {
        long longValue = 0;
        string temporaryFullText = fullText.Insert((int)cursorPosition, character.ToString());

        if (!(character == '-' && fullText.Length == 0))
        {
            if (!long.TryParse(temporaryFullText, out longValue))
                return char.IsControl(character);
        }

        return true;
    }

    /// <summary>
    /// Reguła dostępność znaków dla numeru telefonu.
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool PhoneNumberCharCorrect(char character, string fullText, uint cursorPosition)
    {
        string tmpText = fullText.Insert((int)cursorPosition, character.ToString());
        // A '+' is accepted only as the first character; otherwise only digits are taken, and only
        // while the result is 2 to 12 characters long, so the first character can never be a
        // digit.
        if (character != '+' || fullText.Length != 0)
            if (tmpText.Length <= 1 || tmpText.Length >= 13 || !char.IsDigit(character))
                return char.IsControl(character);

        return true;
    }

    /// <summary>
    /// Reguła dostępność znaków dla adresu E-mail.
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli znak jest dozwolony.</returns>
    public static bool EmailAddressCharCorrect(char character, string fullText, uint cursorPosition)
    {
        string tmpText = fullText.Insert((int)cursorPosition, character.ToString());
        // Letters and digits pass while the result is 1 to 49 characters long; '_' and '-' pass at
        // any length.
        if (tmpText.Length <= 0 || tmpText.Length >= 50 || !char.IsLetterOrDigit(character))
            if (!char.IsControl(character) &&
                character != '_' &&
                character != '-')
            {
                // '.' and the first '@' are accepted only when some text already exists, so
                // neither can open the address and a second '@' is refused.
                if (character != '.' && !(character == '@' && fullText.IndexOf("@") == -1))
                    return false;

                return fullText.Length > 0;
            }

        return true;
    }

    /// <summary>
    /// Reguła dostępność formatu adresu E-mail.
    /// </summary>
    /// <param name="emialAddress">Sprawdzany adres E-mail</param>
    /// <returns>Zwraca true, jeżeli adres jest w poprawnym formacie.</returns>
    public static bool EmailAddressFormatCorrect(string emialAddress)
    {
        // The pattern is anchored and needs a local part of letters, digits, '.', '_' or '-', then
        // '@' and a domain of letter, digit or '-' labels separated by dots; for example "a@b.pl".
        const string EMAIL_PATTERN = "^[a-zA-Z0-9._-]+@[a-zA-Z0-9-]+(?:[.][a-zA-Z0-9-]+)+$";
        // The XOR makes an empty string come out true, since no match XOR empty gives true, so an
        // empty field counts as valid; a null argument throws inside Regex.Match before this is
        // reached.
        return (Regex.Match(emialAddress, EMAIL_PATTERN).Success) ^ string.IsNullOrEmpty(emialAddress);
    }

    /// <summary>
    /// Reguła dostępność formatu numeru telefonu.
    /// </summary>
    /// <param name="phoneNumber">Sprawdzany numer telefonu</param>
    /// <returns>Zwraca true, jeżeli numer telefonu jest w poprawnym formacie.</returns>
    public static bool PhoneNumberFormatCorrect(string phoneNumber)
    {
        // Accepts an optional "+48" and nine digits grouped 2-3-2-2, for example "+48 12
        // 345-67-89", with spaces or a hyphen between groups.
        const string patern1 = "^(\\+48\\s*)?\\d{2}\\s*\\d{3}(\\s*|\\-)\\d{2}(\\s*|\\-)\\d{2}$";
        // The second form groups the nine digits 3-3-3, for example "600 700 800".
        const string patern2 = "^(\\+48\\s*)?\\d{3}(\\s*|\\-)\\d{3}(\\s*|\\-)\\d{3}$";

        Match match1 = Regex.Match(phoneNumber, patern1);
        Match match2 = Regex.Match(phoneNumber, patern2);
        // As with e-mail, an empty string is reported valid through the XOR.
        return (match1.Success || match2.Success) ^ string.IsNullOrEmpty(phoneNumber);
    }

    /// <summary>
    /// Reguła dostępność znaków dla długiego numeru seryjnego.
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <param name="maxLength">Maksymalna ilość znaków</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool LongSerialNumberCorrect(char character, string fullText, uint cursorPosition, uint maxLength)
    {
        string tmpText = fullText.Insert((int)cursorPosition, character.ToString());
        // While fullText holds fewer than two characters, any letter or digit is accepted, so a
        // serial may begin with up to two letters; after that only digits pass, and only while the
        // total stays within maxLength.
        if (!char.IsLetterOrDigit(character) || fullText.Length >= 2)
            if (tmpText.Length <= 1 || tmpText.Length > maxLength || !char.IsDigit(character))
                return char.IsControl(character);

        return true;
    }

    /// <summary>
    /// Reguła dostępność znaków dla normalnego numeru seryjnego.
    /// </summary>
    /// <param name="character">Sprawdzany znak</param>
    /// <param name="fullText">Wprowadzony tekst</param>
    /// <returns>Zwraca true, jeżeli w dostępnym tekście pozostaje liczba.</returns>
    public static bool NormalSerialNumberCorrect(char character, string fullText, uint cursorPosition)
    {
        string tmpText = fullText.Insert((int)cursorPosition, character.ToString());
        // Same rule as the long serial, with the length cap fixed at 6 characters, since the
        // result must be shorter than 7.
        if (!char.IsLetterOrDigit(character) || fullText.Length >= 2)
            if (tmpText.Length <= 1 || tmpText.Length >= 7 || !char.IsDigit(character))
                return char.IsControl(character);

        return true;
    }
}
