/*
 * Holds one named test parameter and converts it between a number and the text a user sees and
 * types. getText formats Value, or ValueDouble for d, according to Type. setText trims the text,
 * parses it by the same Type and writes the result only on success, so a refused entry leaves the
 * old value in place. Type must be set before either call, since it alone picks the format.
 */
using System;
using System.Globalization;

namespace BlueTest3
{
    /// <summary>
    /// The types of a test parameter, each with its own text form.
    /// </summary>
    public enum eDataType
    {
        u, s, ss, b, x, x4, x8, bin, p, d
    }

    /// <summary>
    /// One parameter of a test. Value holds every type but d, which is held in ValueDouble.
    /// </summary>
    public class TestParam
    {
        public string Name;
        /// <summary>
        /// Kept as a long so that the whole uint range of the unsigned and hex types and the
        /// negative values of s and ss all fit.
        /// </summary>
        public long Value;
        /// <summary>
        /// Used only by d; setText for any other type never touches it, and setText for d never
        /// touches Value.
        /// </summary>
        public double ValueDouble;
        public eDataType Type;

        /// <summary>
        /// The value in its type's text form.
        /// </summary>
        public string getText()
        {
            switch (Type)
            {
                case eDataType.x:
                    // x has no padding, so 0x149 shows as 149; x4 and x8 pad with zeros to 4 and 8
                    // digits.
                    return Value.ToString("X");
                case eDataType.x4:
                    return Value.ToString("X4");
                case eDataType.x8:
                    return Value.ToString("X8");
                case eDataType.bin:
                    // PadLeft only widens, so values under 16 bits get leading zeros, e.g. 0x7FFF
                    // becomes 0111111111111111; wider or negative values show all their binary
                    // digits.
                    return Convert.ToString(Value, 2).PadLeft(16, '0');
                case eDataType.p:
                    // Shows the high and low byte of the low 16 bits as two decimals: 65330 is
                    // 0xFF32, shown as 255,50.
                    return string.Format("{0},{1}", (Value >> 8) & 0xFF, Value & 0xFF);
                case eDataType.d:
                    // Invariant culture keeps the period as the decimal separator whatever the
                    // system locale is, matching setText.
                    return ValueDouble.ToString(CultureInfo.InvariantCulture);
                default:
                    return Value.ToString();
            }
        }

        /// <summary>
        /// Parses the text form of the type into the value; false, with the value unchanged, when the
        /// text is not a value of the type.
        /// </summary>
        public bool setText(string text)
        {
            uint unsigned;
            int signed;
            // Trimming lets surrounding spaces through every branch; a null text throws here.
            text = text.Trim();
            switch (Type)
            {
                case eDataType.u:
                    // NumberStyles.None accepts digits only, so a sign, an empty text or a value
                    // over uint.MaxValue is refused.
                    if (!uint.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out unsigned))
                    {
                        return false;
                    }
                    Value = unsigned;
                    return true;
                case eDataType.s:
                case eDataType.ss:
                    // s and ss parse alike: an optional leading sign and a whole number within int
                    // range, so 1.5 is refused.
                    if (!int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out signed))
                    {
                        return false;
                    }
                    Value = signed;
                    return true;
                case eDataType.b:
                    if (text != "0" && text != "1")
                    {
                        return false;
                    }
                    Value = text == "1" ? 1 : 0;
                    return true;
                case eDataType.bin:
                    // Trimming 0 and 1 from both ends leaves nothing only when every character is
                    // a binary digit. At most 16 digits keeps the result within UInt16, so the
                    // conversion cannot overflow.
                    if (text.Length == 0 || text.Length > 16 || text.Trim('0', '1').Length != 0)
                    {
                        return false;
                    }
                    Value = Convert.ToUInt16(text, 2);
                    return true;
                case eDataType.p:
                    string[] bytes = text.Split(',');
                    byte ext, inner;
                    // Exactly one comma is required, and each part must parse as a byte, so 256,1
                    // is refused.
                    if (bytes.Length != 2 || !byte.TryParse(bytes[0], out ext) || !byte.TryParse(bytes[1], out inner))
                    {
                        return false;
                    }
                    // The first part becomes the high byte: 255,50 gives 255 * 256 + 50 = 65330.
                    Value = ext << 8 | inner;
                    return true;
                case eDataType.d:
                    double number;
                    // Float with invariant culture takes a period as the decimal point and an
                    // exponent, but no thousands separator, so 2441,5 is refused.
                    if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        return false;
                    }
                    ValueDouble = number;
                    return true;
                default:
                    // x, x4 and x8 land here; an optional 0x or 0X prefix is stripped first
                    // because AllowHexSpecifier does not accept one.
                    if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    {
                        text = text.Substring(2);
                    }
                    // Up to 8 hex digits fit a uint, e.g. 0xFFFFFFFF gives 4294967295; the x4 and
                    // x8 widths are not enforced when parsing.
                    if (!uint.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out unsigned))
                    {
                        return false;
                    }
                    Value = unsigned;
                    return true;
            }
        }
    }
}
