/*
 * Checks that RegisterMap.SetBits writes a field at its bit offset and returns the whole new
 * value, and that GetBits reads fields back, without any board.
 */
using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    public class RegisterMapTests
    {
        [Fact]
        public void FieldIsWrittenAndReadAtItsOffsetAndLeavesTheOtherBitsAlone()
        {
            RegisterMap map = new RegisterMap(0x20);
            map.Value = 0xFFFF0000FFFF0000;

            // 0x2A shifted left by 4 is 0x2A0, which lands in bits 4 to 9. Those bits were zero,
            // so the low word goes from 0x0000 to 0x02A0, and bits 16 to 31 stay 0xFFFF.
            ulong written = map.SetBits(4, 6, 0x2A);

            Assert.Equal(0xFFFF0000FFFF02A0UL, written);
            Assert.Equal(0x2AUL, map.GetBits(4, 6));
            Assert.Equal(0xFFFFUL, map.GetBits(16, 16));
        }
    }
}
