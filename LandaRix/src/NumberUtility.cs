/*
 * Converts between text and numbers, mapping failures to fixed sentinel values and mapping those
 * back to text. Inch text may be a plain number, a fraction such as 3/4, or a whole number and a
 * fraction such as 1 3/4. The int and float pairs turn unparsable text into INVALID_NUMBER_INT or
 * INVALID_NUMBER_FLOAT, and turn those sentinels back into INVALID_STRING_VALUE, so a missing
 * value survives a round trip.
 */
using System;

namespace LandaRix
{
    public class NumberUtility
    {
        /// <summary>
        /// The sentinels pair with INVALID_STRING_VALUE, so a real value equal to -9999 or
        /// -11111.111 is treated as invalid.
        /// </summary>
        public static float INVALID_NUMBER_FLOAT = -11111.111F;
        public static int INVALID_NUMBER_INT = -9999;
        public static string INVALID_STRING_VALUE = "NA";
        private static char [] SPACE_SEP = {' '};
        private static char [] DIVIDE_SEP = {'/'};

        /// <summary>
        /// A space after the first character separates the whole part from the fraction: "1 3/4"
        /// gives 1 + 3/4 = 1.75. A lone fraction "1/3" gives 0.333 after rounding to three places,
        /// while plain numbers are not rounded. Malformed text or null throws, a zero denominator
        /// yields infinity instead of an exception, and float.Parse uses the current culture.
        /// </summary>
        public static float ParseInch(string text)
        {
            if (text.IndexOf(' ') > 0)
            {
                // return inches combined with fraction
                string [] strSplited = text.Split(SPACE_SEP, 2);
                float inches = float.Parse(strSplited[0]);
                strSplited = strSplited[1].Split(DIVIDE_SEP, 2);
                float num = float.Parse(strSplited[0]);
                float denom = float.Parse(strSplited[1]);
                inches += num / denom;
                return (float)Math.Round(inches, 3);
            }
            else if (text.IndexOf('/') > 0)
            {
                // return pure fraction
                string [] s = text.Split(DIVIDE_SEP, 2);
                float num = float.Parse(s[0]);
                float denom = float.Parse(s[1]);
                float value = num / denom;
                return (float)Math.Round(value, 3);
            }
            else
            {
                return float.Parse(text);
            }
        }

        /// <summary>
        /// Any parse failure, including null, overflow or bad format, becomes INVALID_NUMBER_INT
        /// instead of an exception.
        /// </summary>
        public static int StringToInt(string value)
        {
            try
            {
                if (value == NumberUtility.INVALID_STRING_VALUE)
                {
                    return NumberUtility.INVALID_NUMBER_INT;
                }
                return int.Parse(value);
            }
            catch (Exception)
            {
                return NumberUtility.INVALID_NUMBER_INT;
            }
        }

        public static string IntToString(int value)
        {
            try
            {
                if (value == NumberUtility.INVALID_NUMBER_INT)
                {
                    return NumberUtility.INVALID_STRING_VALUE;
                }
                return value.ToString();
            }
            catch (Exception)
            {
                return NumberUtility.INVALID_STRING_VALUE;
            }
        }

        public static float StringToFloat(string value)
        {
            try
            {
                if (value == NumberUtility.INVALID_STRING_VALUE)
                {
                    return NumberUtility.INVALID_NUMBER_FLOAT;
                }
                // Goes through ParseInch, so fractional inch text is accepted here as well.
                return NumberUtility.ParseInch(value);
            }
            catch (Exception)
            {
                return NumberUtility.INVALID_NUMBER_FLOAT;
            }
        }

        // Return INVALID_STRING_VALUE if failed
        public static string FloatToString(float value)
        {
            try
            {
                if (value == NumberUtility.INVALID_NUMBER_FLOAT)
                {
                    return NumberUtility.INVALID_STRING_VALUE;
                }
                // Always three decimals in the current culture, so 2.5 becomes "2.500"; the
                // sentinel check above compares floats exactly.
                return string.Format("{0:F3}", value);
            }
            catch (Exception)
            {
                return NumberUtility.INVALID_STRING_VALUE;
            }
        }
    }
}
