/*
 * Encodes numeric text by swapping each digit and the decimal point for a fixed letter, and
 * reverses this with an inverse table built from the same two strings. Decimals are scaled by 700
 * before encoding and divided by 700 after decoding. All calls go through one static instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace IxneliaDbLib.Helpers
{
    internal class Obfuscator
    {
        private const String original = "0123456789.";
        /// <summary>
        /// Paired by position with original: for example "12.5" becomes "KIAF".
        /// </summary>
        private const String replacements = "JKIGDFECHBA";

        private static Obfuscator _instance = new Obfuscator();

        private readonly Dictionary<Char, Char> obfuscateChars = new Dictionary<Char, Char>();
        private readonly Dictionary<Char, Char> deobfuscateChars = new Dictionary<Char, Char>();

        readonly private static decimal DOUBLE_FACTOR = 700m;

        public Obfuscator()
        {
            for (Int32 i = 0; i < original.Length; ++i)
            {
                this.obfuscateChars[original[i]] = replacements[i];
            }
            for (Int32 i = 0; i < replacements.Length; ++i)
            {
                this.deobfuscateChars[replacements[i]] = original[i];
            }
            if (original.Length != replacements.Length)
                throw new NotImplementedException("Ciągi powinny być równe");
        }

        private String ObfuscateString(String source)
        {
            String result = "";
            foreach (Char c in source)
            {
                Char out_char;
                if (this.obfuscateChars.TryGetValue(c, out out_char))
                {
                    result += out_char;
                }
                else
                {
                    // Characters outside the table, such as a minus sign, are kept unchanged, so
                    // they also pass through decoding as they are.
                    result += c;
                }
            }
            return result;
        }

        private String DeobfuscateString(String source)
        {
            String result = "";
            foreach (Char c in source)
            {
                Char out_char;
                if (this.deobfuscateChars.TryGetValue(c, out out_char))
                {
                    result += out_char;
                }
                else
                {
                    result += c;
                }
            }
            return result;
        }
        static public String Obfuscate(String source)
        {
            return _instance.ObfuscateString(source);
        }
        static public String Deobfuscate(String source)
        {
            return _instance.DeobfuscateString(source);
        }
        static public string ObfuscateDecimal(decimal value)
        {
            // Example: 1.5m times 700 is 1050.0, formatted as "1050.0" with invariant culture so
            // the point is always '.', then encoded as "KJFJAJ".
            return _instance.ObfuscateString((value * DOUBLE_FACTOR).ToString(CultureInfo.InvariantCulture));
        }

        static public decimal DeobfuscateDecimal(string source)
        {
            if (source == null)
                return 0.00m;
            // A null source yields zero. Otherwise the decoded text is parsed with invariant
            // culture and divided back, so "KJFJAJ" returns 1.5.
            return decimal.Parse(_instance.DeobfuscateString(source), CultureInfo.InvariantCulture.NumberFormat) / DOUBLE_FACTOR;
        }
    }
}
