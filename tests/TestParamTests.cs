/*
 * Checks that getText and setText of TestParam agree for every type. A value shows as the expected
 * text, and that text parses back to the same value. Doubles use the invariant period, and hex
 * takes a 0x prefix. Refused text leaves both Value and ValueDouble as they were.
 */
using Xunit;

namespace BlueTest3
{
    /// <summary>
    /// The text form of each parameter type, as the window shows it and parses it back.
    /// </summary>
    public class TestParamTests
    {
        [Theory]
        [InlineData(eDataType.u, 27, "27")]
        [InlineData(eDataType.s, -3, "-3")]
        [InlineData(eDataType.ss, -3, "-3")]
        [InlineData(eDataType.b, 1, "1")]
        [InlineData(eDataType.x, 0x149, "149")]
        [InlineData(eDataType.x4, 0xFFFF, "FFFF")]
        [InlineData(eDataType.x8, 0xFFC0000, "0FFC0000")]
        [InlineData(eDataType.bin, 0x7FFF, "0111111111111111")]
        [InlineData(eDataType.p, 65330, "255,50")]
        public void eachTypeShowsAndParsesItsTextForm(eDataType type, long value, string text)
        {
            // Each row is a round trip: x shows 0x149 unpadded as 149, x8 pads 0xFFC0000 to
            // 0FFC0000, bin pads 0x7FFF to 16 digits, and p splits 65330 into 255,50.
            TestParam shown = new TestParam { Type = type, Value = value };
            Assert.Equal(text, shown.getText());
            TestParam entered = new TestParam { Type = type };
            Assert.True(entered.setText(text));
            Assert.Equal(value, entered.Value);
        }

        [Fact]
        public void doublesAndPrefixedHexAreTaken()
        {
            TestParam frequency = new TestParam { Type = eDataType.d, ValueDouble = 2441.02 };
            Assert.Equal("2441.02", frequency.getText());
            Assert.True(frequency.setText("2441.5"));
            Assert.Equal(2441.5, frequency.ValueDouble);
            TestParam mask = new TestParam { Type = eDataType.x8 };
            Assert.True(mask.setText("0xFFFFFFFF"));
            // The prefix is stripped before hex parsing, and the full uint range fits in Value.
            Assert.Equal(0xFFFFFFFF, mask.Value);
        }

        [Theory]
        [InlineData(eDataType.u, "-1")]
        [InlineData(eDataType.u, "")]
        [InlineData(eDataType.s, "1.5")]
        [InlineData(eDataType.b, "2")]
        [InlineData(eDataType.x, "G1")]
        [InlineData(eDataType.bin, "10101010101010102")]
        [InlineData(eDataType.p, "256,1")]
        [InlineData(eDataType.d, "2441,5")]
        public void aBadEntryIsRefusedAndLeavesTheValue(eDataType type, string text)
        {
            // Both fields start at 7 so a refused entry can be seen to leave each alone. Each row
            // breaks one rule, such as a sign for u, 17 digits for bin or a comma decimal for d.
            TestParam param = new TestParam { Type = type, Value = 7, ValueDouble = 7 };
            Assert.False(param.setText(text));
            Assert.Equal(7, param.Value);
            Assert.Equal(7, param.ValueDouble);
        }
    }
}
