/*
 * Exercises HgRealHw's CM downlink and uplink sequence on the board, and the byte swap of the
 * uplink trigger pattern at a link rate above 614.4. Both tests sit in the Board collection, so
 * they do not run alongside other tests that open the board and share HgRealHw's static session.
 */
using Agilent.BasebandStudio.N5101A;
using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    [Collection("Board")]
    public class CmTests
    {
        [Fact]
        public void BytesSentOnTheCmDownlinkComeBackOnTheUplink()
        {
            Board.Run(hw =>
            {
                hw.LinkRate = Rate.R614_4;
                StreamingBuffer tx;
                hw.AllocBuffer(16, out tx);
                for (int i = 0; i < 16; i++)
                {
                    tx.Bytes[tx.Offset + i] = (byte)(0xA0 + i);
                }

                // Follows the downlink order Pre, Reset, Begin/End, StartCmSend, Post; register
                // 0x57 is expected to read 1 after StartCmSend and 2 after StartCmCaptureOnly, and
                // 0 once the uplink is posted.
                hw.PreCmDownlink();
                hw.ResetCm();
                hw.EndCmDownlink(hw.BeginCmDownlink(ref tx, tx.Offset, 16));
                hw.StartCmSend();
                Assert.Equal(1UL, HgRealHw.U2Read(0x57));
                hw.PostCmDownlink();

                hw.PreCmUplink(CmUplinkTriggerMode.PatternSearch, 0x1234);
                hw.CmUplinkSize = 16;
                hw.CmProtocolVersion = 2;
                Assert.True(hw.CmUplinkState);
                Assert.Equal(CmUplinkTriggerMode.PatternSearch, hw.CmTriggerMode);
                Assert.Equal(0x1234, hw.CmUplinkTriggerPattern);
                Assert.Equal(16UL, hw.CmUplinkSize);
                Assert.Equal(2, hw.CmProtocolVersion);

                StreamingBuffer rx;
                hw.AllocBuffer(16, out rx);
                hw.EndCmUplink(hw.BeginCmUplink(ref rx, rx.Offset, 16));
                hw.PostCmUplink();

                // Compares the whole arrays, which holds because both buffers are 16 bytes long.
                Assert.Equal(tx.Bytes, rx.Bytes);
                Assert.False(hw.CmUplinkState);
                Assert.Equal(0UL, HgRealHw.U2Read(0x52));
                Assert.Equal(0UL, HgRealHw.U2Read(0x57));

                hw.StartCmCaptureOnly();
                Assert.Equal(2UL, HgRealHw.U2Read(0x57));
                hw.CancelCmUplink(hw.BeginCmUplink(ref rx, rx.Offset, 16));
            });
        }

        [Fact]
        public void TriggerPatternBytesSwapAbove614()
        {
            Board.Run(hw =>
            {
                hw.LinkRate = Rate.R1228_8;
                // At R1228_8, register 0xCB must hold the swapped 0x3412 while the property still
                // returns 0x1234; after switching to R614_4 the pattern is written again and
                // stored unswapped.
                hw.CmUplinkTriggerPattern = 0x1234;
                Assert.Equal(0x3412UL, HgRealHw.U2Read(0xCB));
                Assert.Equal(0x1234, hw.CmUplinkTriggerPattern);

                hw.LinkRate = Rate.R614_4;
                hw.CmUplinkTriggerPattern = 0x1234;
                Assert.Equal(0x1234UL, HgRealHw.U2Read(0xCB));
            });
        }
    }
}
