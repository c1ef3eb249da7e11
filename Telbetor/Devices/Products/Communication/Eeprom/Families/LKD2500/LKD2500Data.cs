/*
 * Turns one comma-separated device line tagged "6" into nine complex samples, nine correlation
 * values, nine phase values and an RRSI value. The constructor splits the line and rewrites each
 * dot to the current culture's decimal separator. It then reads every value from a fixed field
 * position. A line with any other tag leaves all three lists empty and RRSI at 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500
{
    /// <summary>
    /// Holds one signal record parsed from a line that starts with "6".
    /// </summary>
    public class LKD2500Data
    {
        public List<Complex> DSPSignal { get; set; }
        public List<double> DSPSignalWithCorelation { get; set; }
        public List<double> DSPSignalPhase { get; set; }
        public double RRSI { get; set; }

        /// <summary>
        /// Gives empty lists and RRSI 0, the same state as a line whose tag is not "6".
        /// </summary>
        public LKD2500Data()
        {
            DSPSignal = new List<Complex>();
            DSPSignalWithCorelation = new List<double>();
            DSPSignalPhase = new List<double>();
        }

        /// <summary>
        /// A null input throws at Split. The tag must match exactly, so " 6" or "06" is not
        /// accepted.
        /// </summary>
        public LKD2500Data(String input)
        {
            DSPSignal = new List<Complex>();
            DSPSignalWithCorelation = new List<double>();
            DSPSignalPhase = new List<double>();
            String[] strTable = input.Split(',');
            if (strTable.Length > 0 && strTable[0].Equals("6"))
            {
                {
                    for (int i = 1; i < strTable.Length; i++)
                    {
                        // Parsing below uses the current culture, so each dot is rewritten to that
                        // culture's separator: under a culture with a comma separator, "1.5"
                        // becomes "1,5" and still reads as 1.5.
                        strTable[i] = strTable[i].Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    }

                    // Fields 1 to 9 are the real parts and fields 10 to 18 the imaginary parts of
                    // the nine complex samples.
                    for (int j = 0; j < 9; j++)
                    {
                        // For sample j the real part is field 1 + j and the imaginary part is
                        // field 10 + j, e.g. sample 0 pairs fields 1 and 10.
                        double?real = double.TryParse(strTable[1 + j], out double output1) ? output1 : null;
                        double?imaginary = double.TryParse(strTable[1 + j + 9], out double output2) ? output2 : null;

                        // Unparsable fields become NaN so each list always holds nine entries.
                        if (real is null)
                        {
                            real = double.NaN;
                        }

                        if (imaginary is null)
                        {
                            imaginary = double.NaN;
                        }

                        // A sample with one bad part keeps the other part, e.g. a NaN real part
                        // with a valid imaginary value.
                        DSPSignal.Add(new Complex((double)real, (double)imaginary));
                    }

                    // Fields 19 to 27 are the correlation values, 28 to 36 the phases, and field
                    // 37 is RRSI; a line needs at least 38 fields or an IndexOutOfRangeException
                    // is thrown.
                    for (int j = 0; j < 9; j++)
                    {
                        double? result = double.TryParse(strTable[19 + j], out double output) ? output : null;

                        if (result is null)
                        {
                            result = double.NaN;
                        }

                        DSPSignalWithCorelation.Add((double)result);
                    }

                    for (int j = 0; j < 9; j++)
                    {
                        double? result = double.TryParse(strTable[28 + j], out double output) ? output : null;

                        if (result is null)
                        {
                            result = double.NaN;
                        }

                        DSPSignalPhase.Add((double)result);
                    }

                    double? resultRRSI = double.TryParse(strTable[37], out double outputRRSI) ? outputRRSI : null;

                    if (resultRRSI is null)
                    {
                        resultRRSI = double.NaN;
                    }
                    // RRSI is NaN when field 37 cannot be parsed.
                    RRSI = (double)resultRRSI;
                }
            }
        }
    }
}
