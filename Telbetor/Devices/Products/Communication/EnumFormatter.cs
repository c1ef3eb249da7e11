/*
 * Formats an enum as "number. name", for example "3. Name"; values above 255 make Convert.ToByte
 * throw.
 */
using System;

namespace Telbetor.Devices.Products.Communication
{
    public static class EnumFormatter
    {
        public static string FormatWithNumber(Enum enumValue)
        {
            return string.Format("{0}. {1}", Convert.ToByte(enumValue), enumValue);
        }
    }
}
