/*
 * Checks SystemAPI disk figures against the operating system, -1 for a missing path, and
 * MakeEven's rounding. The free space is compared with DriveInfo for the root, and the sector size
 * with the block size printed by stat.
 */
using System.Diagnostics;
using System.IO;
using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    public class SystemAPITests
    {
        [Fact]
        public void DiskFiguresAreThoseOfTheDiskHoldingThePath()
        {
            long free = SystemAPI.FreeDiskSpace("c:\\");
            long expected = new DriveInfo("/").AvailableFreeSpace;

            // A 1% margin each way allows for free space changing between the two readings.
            Assert.InRange(free, expected - expected / 100, expected + expected / 100);
            Assert.Equal(RootBlockSize(), SystemAPI.BytesPerSector("C:\\"));
        }

        [Fact]
        public void PathThatDoesNotExistGivesMinusOne()
        {
            Assert.Equal(-1, SystemAPI.FreeDiskSpace("/no/such/folder"));
            Assert.Equal(-1, SystemAPI.BytesPerSector("/no/such/folder"));
        }

        [Fact]
        public void MakeEvenRoundsOddNumbersUp()
        {
            Assert.Equal(8u, SystemAPI.MakeEven(7));
            Assert.Equal(8u, SystemAPI.MakeEven(8));
        }

        private static int RootBlockSize()
        {
            // stat -f -c %S prints the fundamental block size of the file system holding /.
            ProcessStartInfo start = new ProcessStartInfo("stat", "-f -c %S /");
            start.RedirectStandardOutput = true;
            using (Process stat = Process.Start(start))
            {
                // The output is read to the end before WaitForExit so that a full output pipe
                // cannot block the child process.
                string output = stat.StandardOutput.ReadToEnd();
                stat.WaitForExit();
                return int.Parse(output.Trim());
            }
        }
    }
}
