/*
 * Validates a single waveform-file argument, opens the first discovered N5101A through HgRealHw
 * and prints the CPRI identity and the built-in FPGA image flags. It then sets up clocks, clears
 * DRAM, downloads the file and plays it until Enter is pressed. The download must run PreSend, the
 * blocks, then PostSend, and the finally block disposes the hardware even when a step throws.
 */
using System;
using System.IO;
using System.Linq;
using Agilent.BasebandStudio.N5101A;
using Agilent.BasebandStudio.N5103.Hardware;

namespace N5103Example
{
    /// <summary>
    /// Opens the first N5103, prints what it is, downloads a waveform file to it and plays it.
    /// </summary>
    class Program
    {
        private const int BlockSize = 64 * 1024;

        static int Main(string[] args)
        {
            // Returns exit code 1 without touching hardware when there is not exactly one argument
            // or the file does not exist.
            if (args.Length != 1 || !File.Exists(args[0]))
            {
                Console.WriteLine("usage: N5103Example <waveform file>");
                return 1;
            }

            HgRealHw hw = new HgRealHw();
            hw.CurrentN5101A = N5101AExplorer.Discover()[0];
            try
            {
                string barcode, serialNum, version;
                bool main, cpri;
                hw.GetCpriInfo(out barcode, out serialNum, out version);
                hw.GetIntFpgaStatus(out main, out cpri);
                // Trim('\0') strips NUL characters from both ends of the barcode and serial
                // number; the version is printed as returned.
                Console.WriteLine("Barcode: {0}, serial number: {1}, version: {2}", barcode.Trim('\0'), serialNum.Trim('\0'), version);
                Console.WriteLine("Built-in FPGA images: N5101A {0}, N5103 {1}", main, cpri);

                hw.ClockSetup(Rate.R1228_8, SerdesType.PM8358, ReferenceFrequencyOption.MHz10_0000, InternalExternalType.Internal, InternalExternalType.Internal);
                hw.ClearDram();
                byte[] waveform = File.ReadAllBytes(args[0]);
                hw.PreSendDownlinkWaveform((uint)waveform.Length);
                // Chunk yields 65536-byte arrays with a shorter last one: a 150000-byte file goes
                // out as 65536, 65536 and 18928 bytes, after the total length was announced by
                // PreSendDownlinkWaveform.
                foreach (byte[] block in waveform.Chunk(BlockSize))
                {
                    hw.SendDownlinkWaveformBlock(block);
                }
                hw.PostSendDownlinkWaveform();
                Console.WriteLine("Samples to play: {0}", hw.PlaybackNumberOfSamples);

                hw.StartPlayback();
                Console.WriteLine("Playing; press Enter to stop.");
                Console.ReadLine();
                hw.StopPlayback();
            }
            finally
            {
                hw.Dispose();
            }
            return 0;
        }
    }
}
