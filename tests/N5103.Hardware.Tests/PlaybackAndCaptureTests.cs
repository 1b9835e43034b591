/*
 * Drives waveform download and playback, DRAM-source checks, capture into an uplink buffer and the
 * overflow sample count on real hardware. Download follows ClearDram, PreSendDownlinkWaveform, the
 * blocks, then PostSendDownlinkWaveform, and the checks compare properties with raw registers.
 * Capture data is pushed in with Session.StreamToU2 and then pulled out through AllocBuffer,
 * BeginUplink and EndUplink.
 */
using System;
using Agilent.BasebandStudio.N5101A;
using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    [Collection("Board")]
    public class PlaybackAndCaptureTests
    {
        [Fact]
        public void DownloadedWaveformIsSetUpForPlayback()
        {
            Board.Run(hw =>
            {
                const uint length = 16000;
                hw.ClearDram();
                hw.PreSendDownlinkWaveform(length);
                // Four blocks of length / 4 = 4000 bytes together deliver exactly the 16000
                // announced.
                for (int block = 0; block < 4; block++)
                {
                    hw.SendDownlinkWaveformBlock(new byte[length / 4]);
                }
                hw.PostSendDownlinkWaveform();

                // Worked through: 16000 / 8 - 1 = 1999, and 1999 / 2 = 999 in integer division.
                Assert.Equal((ulong)((length / 8 - 1) / 2), hw.PlaybackNumberOfSamples);
                // Registers 41 and 42 each hold 1999 in their upper 32 bits.
                Assert.Equal((ulong)(length / 8 - 1) << 32, HgRealHw.U2Read(41));
                Assert.Equal((ulong)(length / 8 - 1) << 32, HgRealHw.U2Read(42));

                hw.SetEndingPowerLevel();
                hw.ZeroLastSample = true;
                hw.HWTriggerEnable = true;
                hw.Smb0Routing = 1;
                hw.Smb0Polarity = false;
                hw.Smb1Routing = 2;
                hw.Smb1Polarity = true;
                hw.Smb2Routing = 3;
                hw.Smb2Polarity = false;
                hw.SmbDirection = 5;
                hw.StartPlayback();
                Assert.Equal(1UL, HgRealHw.U2Read(43));
                hw.StopPlayback();

                Assert.Equal(0x3FF6UL, HgRealHw.U2Read(0x0B));
                Assert.True(hw.ZeroLastSample);
                Assert.True(hw.HWTriggerEnable);
                Assert.Equal(0x361UL, HgRealHw.U2Read(0x21));
                Assert.True(hw.Smb1Polarity);
                Assert.Equal(3UL, hw.Smb2Routing);
                Assert.Equal(5, hw.SmbDirection);
                Assert.Equal(0x20UL, HgRealHw.U2Read(0xC2) & 0x20);
            });
        }

        [Fact]
        public void DownloadWithoutDramAsPlaybackSourceFails()
        {
            Board.Run(hw =>
            {
                hw.ClearDram();
                // Clearing register 38 after ClearDram is enough to make PreSendDownlinkWaveform
                // refuse the download.
                HgRealHw.U2Write(38, 0);

                Exception refused = Assert.Throws<Exception>(() => hw.PreSendDownlinkWaveform(16000));
                Assert.Contains("DRAM not set as playback source.", refused.Message);
            });
        }

        [Fact]
        public void CapturedBytesArriveInTheUplinkBuffer()
        {
            Board.Run(hw =>
            {
                hw.PrepareDirectStreamToRam(4096);
                hw.EnableCaptureSource = true;
                hw.OverSamplingRatio = OverSamplingRatio.Four;
                Assert.False(hw.FIFODataAvail);
                // The two 64-bit words are laid out little-endian, so the bytes read back run 1 to
                // 8 and then 9 to 16.
                HgRealHw.Session.StreamToU2(new ulong[] { 0x0807060504030201, 0x100F0E0D0C0B0A09 });

                StreamingBuffer buf;
                int offset;
                // FIFODataAvail only turns true after this call, although the data was streamed
                // before it.
                int size = hw.AllocBuffer(24, out offset, out buf);
                Assert.True(hw.FIFODataAvail);
                hw.EndUplink(hw.BeginUplink(ref buf, offset, size));

                for (int i = 0; i < 16; i++)
                {
                    Assert.Equal(i + 1, buf.Bytes[offset + i]);
                }
                Assert.False(hw.FIFODataAvail);
                Assert.Equal(4096UL + 2 * 1024 * 1024, HgRealHw.U2Read(0x3E));
                Assert.Equal(1UL, HgRealHw.U2Read(0x48));
                Assert.Equal(PVD_Mask.Capture, hw.PvdControl);
                Assert.Equal(OverSamplingRatio.Four, hw.OverSamplingRatio);
            });
        }

        [Fact]
        public void ValidSamplesCountOnlyWhenTheOverflowBitIsSet()
        {
            Board.Run(hw =>
            {
                // Bit 32 is set above the 0x400 count; clearing it on the next write turns the
                // same count into 0.
                HgRealHw.U2Write(0x3A, 0x0000000100000400);
                Assert.Equal(0x400UL, hw.ValidSamplesBeforeOverflow);

                HgRealHw.U2Write(0x3A, 0x400);
                Assert.Equal(0UL, hw.ValidSamplesBeforeOverflow);
            });
        }
    }
}
