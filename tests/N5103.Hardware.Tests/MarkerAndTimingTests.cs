using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    [Collection("Board")]
    public class MarkerAndTimingTests
    {
        [Fact]
        public void MarkerDelayWhoseOffsetWrapsReadsBackAsSet()
        {
            Board.Run(hw =>
            {
                hw.LinkSfp = SfpModuleOption.SFP1;
                hw.LinkRate = Rate.R614_4;
                hw.MarkerSelect1 = MarkerEventType.RXSync;
                hw.MarkerSelect2 = MarkerEventType.RXSync;

                hw.MarkerDelay1 = 100;
                hw.MarkerDelay2 = 100;

                Assert.Equal(100u, hw.MarkerDelay1);
                Assert.Equal(100u, hw.MarkerDelay2);
                // (100 + 8125) mod (8192 + 1) is what the board is given
                Assert.Equal(32UL, HgRealHw.U2Read(0xAD));
            });
        }
    }
}
