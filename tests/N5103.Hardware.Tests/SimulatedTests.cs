/*
 * Covers HgSimulated, which runs without a board. It keeps whatever is set, reports placeholder
 * identity strings, and, when constructed with true, replays SimulatedData.bin from beside the
 * library as uplink data, going back to the start after the end. Tests that create the file delete
 * it in finally, and one checks that a failed open leaves no handle on the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Agilent.BasebandStudio.N5101A;
using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    public class SimulatedTests
    {
        [Fact]
        public void SimulatedHardwareKeepsWhatIsSet()
        {
            HgSimulated hw = new HgSimulated();
            hw.LinkRate = Rate.R1228_8;
            hw.Sfp1Enable = true;
            hw.MarkerDelay1 = 100;
            hw.DemodGpioControl = 0x8000000000000002;
            hw.OverSamplingRatio = OverSamplingRatio.Four;
            hw.SmbDirection = 5;

            string barcode, serialNum, version;
            hw.GetCpriInfo(out barcode, out serialNum, out version);

            Assert.Equal(Rate.R1228_8, hw.LinkRate);
            Assert.True(hw.Sfp1Enable);
            Assert.Equal(100u, hw.MarkerDelay1);
            Assert.Equal(0x8000000000000002UL, hw.DemodGpioControl);
            Assert.Equal(OverSamplingRatio.Four, hw.OverSamplingRatio);
            Assert.Equal(5, hw.SmbDirection);
            // Without hardware, all three identity strings come back as "N/A".
            Assert.Equal(new[] { "N/A", "N/A", "N/A" }, new[] { barcode, serialNum, version });
            Assert.Equal("Simulated", hw.CpriVersion);
        }

        [Fact]
        public void SimulatedDataIsReplayedAsUplinkDataFromTheStartAfterTheEnd()
        {
            // exactly two buffers: both are replayed, then the data starts again
            byte[] data = Enumerable.Range(1, 80).Select(i => (byte)i).ToArray();
            string besideLibrary = Path.Combine(Path.GetDirectoryName(typeof(HgSimulated).Assembly.Location), "SimulatedData.bin");
            File.WriteAllBytes(besideLibrary, data);
            try
            {
                // With true, the simulated object reads SimulatedData.bin from the library's
                // folder.
                HgSimulated hw = new HgSimulated(true);
                hw.PrepareDirectStreamToRam(data.Length);
                hw.EnableCaptureSource = true;
                StreamingBuffer buf;
                hw.AllocBuffer(40, out buf);

                hw.EndUplink(hw.BeginUplink(ref buf, 0, 40));
                Assert.Equal(data.Take(40), buf.Bytes);
                hw.EndUplink(hw.BeginUplink(ref buf, 0, 40));
                Assert.Equal(data.Skip(40).Take(40), buf.Bytes);
                // The third 40-byte read wraps to the first 40 bytes because the 80-byte file is
                // used up.
                hw.EndUplink(hw.BeginUplink(ref buf, 0, 40));
                Assert.Equal(data.Take(40), buf.Bytes);
                Assert.True(hw.IsSimulatedDataAvail());

                hw.Dispose();
                // The session is private, so it is reached by reflection to confirm that Dispose
                // closed it.
                N5101ASession session = (N5101ASession)typeof(HgSimulated).GetField("_session", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hw);
                Assert.False(session.IsOpen);
            }
            finally
            {
                File.Delete(besideLibrary);
            }
        }

        [Fact]
        public void AFailedOpenOfTheSimulatedDataLeavesTheFileFree()
        {
            string besideLibrary = Path.Combine(Path.GetDirectoryName(typeof(HgSimulated).Assembly.Location), "SimulatedData.bin");
            File.WriteAllBytes(besideLibrary, new byte[80]);
            try
            {
                HgSimulated hw = new HgSimulated(true);
                // A length of -1 makes enabling capture throw below.
                hw.PrepareDirectStreamToRam(-1);

                Assert.Throws<Exception>(() => hw.EnableCaptureSource = true);
                // Opening with FileShare.None fails if any handle from the failed open is still
                // held.
                new FileStream(besideLibrary, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            }
            finally
            {
                File.Delete(besideLibrary);
            }
        }

        [Fact]
        public void WithoutTheFileThereIsNoSimulatedData()
        {
            HgSimulated hw = new HgSimulated(true);
            StreamingBuffer buf;
            hw.AllocBuffer(40, out buf);

            Assert.False(hw.IsSimulatedDataAvail());
            // With no data file, AllocBuffer leaves the buffer null.
            Assert.Null(buf);
        }
    }
}
