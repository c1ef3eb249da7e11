/*
 * Parses a comma-separated coefficient reply into nine Gain and nine Degree values once its first
 * field matches "C" plus the working-mode character; the parameterless constructor leaves both
 * lists empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500
{
    public class LKA2500Coefficients
    {
        public List<double> Degree { get; set; }
        public List<double> Gain { get; set; }

        /// <summary>
        /// Fixes the comma as the decimal point whatever the thread culture; NumberStyles.Float
        /// allows no thousands separator, so a comma is read only as a decimal point.
        /// </summary>
        private static readonly NumberFormatInfo CommaDecimalFormat = new NumberFormatInfo { NumberDecimalSeparator = "," };

        public LKA2500Coefficients()
        {
            Degree = new List<double>();
            Gain = new List<double>();
        }

        public LKA2500Coefficients(String input, WorkingModeEnum workingMode)
        {
            Degree = new List<double>();
            Gain = new List<double>();
            
            String[] strTable = input.Split(',');
            // A wrong header leaves both lists empty and raises no error; a matching header needs
            // at least 20 fields, or the indexing below throws IndexOutOfRangeException.
            if (strTable.Length > 0 && strTable[0].Equals("C"+(char)workingMode))
            {
                for (int i = 1; i < strTable.Length; i++)
                {
                    // Dots become commas; the values are then parsed with the comma as the
                    // decimal separator whatever the current culture.
                    strTable[i] = strTable[i].Replace('.', ',');
                }

                // Fields 1 to 9 become Gain, e.g. "2.5" turns into "2,5" and parses as 2.5; a
                // field that does not parse is stored as NaN.
                for (int j = 0; j < 9; j++)
                {
                    double?result = double.TryParse(strTable[1 + j], NumberStyles.Float, CommaDecimalFormat, out double output) ? output : null;
                    
                    if(result is null)
                    {
                        result = double.NaN;
                    }
                    Gain.Add((double)result);
                }

                // Field 10 is skipped; fields 11 to 19 become Degree, under the same NaN rule.
                for (int j = 10; j < 19; j++)
                {
                    double? result = double.TryParse(strTable[1 + j], NumberStyles.Float, CommaDecimalFormat, out double output) ? output : null;
                    if (result is null)
                    {
                        result = double.NaN;
                    }
                    Degree.Add((double)result);
                }

            }
        }
    }
}
