/*
 * Drives the N5101A playback DRAM engine and tracks the waveform file that will be downlinked.
 * Each hardware property reads or writes a playback register through HgRealHw. Setters skip the
 * write when there is no session, while getters either throw or return a sentinel. A load runs in
 * a fixed order: PreLoadDram resets the engine, writes zeros and sets the write window; LoadDram
 * then streams the caller's bytes; PostLoadDram copies that window into the read window and
 * switches to read mode. The file side keeps a FileInfo for the selected waveform and opens it
 * through a raw Win32 handle for asynchronous reads.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Agilent.BasebandStudio.N5101A;


namespace Agilent.BasebandStudio.N5103.Hardware
{
    /// <summary>
    /// Represents a Downlink File WaveForm with all register and DRAM data as well as how the 
    /// N5101A HAL interacts with DRAM during a downlink.    
    /// </summary>
    public class DownlinkFile
    {
        /// <summary>
        /// Open stream on the selected waveform; it is null whenever no file is open, and
        /// CloseStream resets it to null.
        /// </summary>
        private FileStream _fileStream;
        /// <summary>
        /// Selected waveform file; null means nothing is selected, and the WaveformFullName setter
        /// sets it to null for missing or short files.
        /// </summary>
        private FileInfo _file;


        #region Internals
        // These variables hold the hardware status.
        private uint _startAddr, _stopAddr;
        #endregion

        #region RegisterMaps
        /// <summary>
        /// Register map holding both DRAM size fields, read through GetBits as (0, 3) by DramSize1
        /// and (4, 3) by DramSize2.
        /// </summary>
        private static RegisterMap _size = new RegisterMap(40);
        /// <summary>
        /// Register map shared by WriteStart and WriteStop, whose fields are addressed as (0, 29)
        /// and (32, 29), so both setters write the same register.
        /// </summary>
        private static RegisterMap _Write = new RegisterMap(41);
        /// <summary>
        /// Same layout as _Write, holding ReadStart and ReadStop.
        /// </summary>
        private static RegisterMap _Read = new RegisterMap(42);
        #endregion

        /// <summary>
        /// Win32 CreateFileW, called by createFile_N5110 to get a raw handle that OpenStream wraps
        /// in a FileStream.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr CreateFileW(string filename, UInt32 access, UInt32 share, IntPtr security, UInt32 create, UInt32 flags, System.IntPtr template);

        /// <summary>
        /// Construction already writes the playback registers through InitializeDram, so creating
        /// an instance has a hardware effect.
        /// </summary>
        public DownlinkFile()
        {
            InitializeDram();
            
        }

        /// <summary>
        /// Resets the DRAM according to N5101A Engineering.
        /// This sets/clears the corresponding bits in the DRAM engine and prepares the hardware for a downlink.
        /// Should be called after N5101 power-up and before a downlinksetup.
        /// </summary>
        private void InitializeDram()
        {
            // Both DRAM size fields are set to 4 and DRAM is chosen as the playback source; each
            // of these setters does nothing without a session.
            DramSize1 = 4;
            DramSize2 = 4;
            DramNotSram = true;
            UpSampleRate = 1;
            PrechargeFifoState = true;
            IsTestRun = false;
            // Unlike the setters above, this write has no session check; ulong.MaxValue sets every
            // bit of the Samples register.
            HgRealHw.U2Write((ushort)PlaybackRegs.Samples, ulong.MaxValue);
        }




        /// <summary>
        /// Does nothing, so an open stream stays open until CloseStream is called.
        /// </summary>
        public void Dispose()
        {

        }

        internal bool IsWaveformSelected()
        {
            
            // A waveform counts as selected only when a FileInfo exists and its full name is
            // non-empty.
            if (_file == null || _file.FullName.Length == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Read/Write accessor to the User file's path & name.
        /// </summary>
        internal string WaveformFullName
        {
            get
            {
                if (IsWaveformSelected())
                    return _file.FullName;
                else
                    return String.Empty;
            }
            set
            {
                // A path that does not exist clears the selection and closes any open stream
                // instead of throwing.
                if (!File.Exists(value))
                {
                    _file = null;
                    CloseStream();
                    return;
                }

                
                _file = new FileInfo(value);

                // Files shorter than 1000 bytes are rejected in the same way as missing ones.
                if (_file.Length < 1000)
                {
                    _file = null;
                    CloseStream();
                    return;
                }
                
                // A stream opened on the previous file is closed, so the next OpenStream opens the
                // new one.
                if (_fileStream != null)
                    CloseStream();
            }
        }

        /// <summary>
        /// Windows API call to find a library call to open a file. 
        /// </summary>
        /// <param name="fileName">The filename</param>
        /// <returns>A file handle</returns>
        internal IntPtr createFile_N5110(string fileName)
        {
            IntPtr security = new IntPtr(0);

            // 0x80000000 is GENERIC_READ, share mode 1 is FILE_SHARE_READ and 3 is OPEN_EXISTING.
            // The flags 0x40000000, 0x20000000 and 0x80 are FILE_FLAG_OVERLAPPED,
            // FILE_FLAG_NO_BUFFERING and FILE_ATTRIBUTE_NORMAL.
            IntPtr fileHandle = CreateFileW(fileName, 0x80000000, 1, security, 3, 0x40000000 | 0x20000000 | 0x80, security);

            return fileHandle;
        }
        
        /// <summary>
        /// Opens a file-stream in the path and file specified in _filename.
        /// </summary>
        /// <returns>True if successful false otherwise.</returns>
        internal bool OpenStream()
        {
            // WaveformFullName is empty when nothing is selected, so File.Exists fails and this
            // throws in that case too.
            if (!File.Exists(WaveformFullName))
                throw new Exception("file doesn't exsist");

            if (_fileStream != null)
            {
                CloseStream();
                _fileStream = null;
            }

            // The handle is wrapped with ownsHandle true, so closing the stream also closes the
            // handle; isAsync true matches the overlapped flag, and the buffer size is 8 bytes.
            _fileStream = new FileStream(createFile_N5110(WaveformFullName), FileAccess.Read, true, 8, true);

            return (_fileStream != null);
        }

        /// <summary>
        /// Closes an open file stream.
        /// </summary>
        internal void CloseStream()
        {
            if (_fileStream != null)
                _fileStream.Close();
            _fileStream = null;
        }

        internal bool DramNotSram
        {
            get
            {
                // Without a session this getter throws instead of returning a default value,
                // unlike the size and address getters.
                if (HgRealHw.HasSession)
                    return (Convert.ToInt32(HgRealHw.U2Read((ushort)PlaybackRegs.DramNotSram)) == 1);
                else
                    throw new Exception("Couldn't check the DRAM Not SRAM status, no N5101A session.");
            }
            set
            {
                if (HgRealHw.HasSession)
                {
                    ulong data = 1;

                    if (value == false)
                        data = 0;

                    HgRealHw.U2Write((ushort)PlaybackRegs.DramNotSram, data);
                }
            }
        }

        internal int DramSize1
        {
            get
            {
                // -1 is the no-session result for both size getters.
                int ret = -1;

                if (HgRealHw.HasSession)
                {
                    ret = Convert.ToInt32(_size.GetBits(0, 3));
                }

                return ret;
            }
            set
            {
                if (HgRealHw.HasSession)
                {
                    // The value SetBits returns for this field is written to the map's register.
                    HgRealHw.U2Write(_size.Register, _size.SetBits(0, 3, (ulong)value));
                }
            }
        }

        internal int DramSize2
        {
            get
            {
                int ret = -1;

                if (HgRealHw.HasSession)
                {
                    ret = Convert.ToInt32(_size.GetBits(4, 3));
                }

                return ret;
            }
            set
            {
                if (HgRealHw.HasSession)
                {
                    HgRealHw.U2Write(_size.Register, _size.SetBits(4, 3, (ulong)value));
                }
            }
        }

        internal bool ResetNotRunning
        {
            get
            {
                // True only when DramInit reads exactly 1; any other value gives false.
                if (HgRealHw.HasSession)
                    return (Convert.ToInt32(HgRealHw.U2Read((ushort)PlaybackRegs.DramInit)) == 1);
                else
                    throw new Exception("Couldn't check the Reset status, no N5101A session.");
            }
            set
            {
                if (HgRealHw.HasSession)
                {
                    ulong data = 1;

                    if (value == false)
                        data = 0;

                    HgRealHw.U2Write((ushort)PlaybackRegs.DramInit, data);
                }
            }
        }

        internal bool ResetComplete
        {
            get
            {
                // Only bit 0 of DramStatus is tested, so other status bits do not change the
                // result; PreLoadDram polls this after pulsing the reset.
                if (HgRealHw.HasSession)
                    return (1 == (Convert.ToInt32(HgRealHw.U2Read((ushort)PlaybackRegs.DramStatus)) & 1));
                else
                    throw new Exception("Couldn't check the Reset status, no N5101A session.");
            }
        }

        internal uint WriteStart
        {
            get
            {
                // uint.MaxValue is the no-session result for all four address getters.
                uint ret = uint.MaxValue;

                if (HgRealHw.HasSession)
                {
                    // Addresses count 8-byte units, since PreLoadDram divides byte counts by 8 to
                    // get them.
                    ret = Convert.ToUInt32(_Write.GetBits(0, 29));
                }

                return ret;
            }
            set
            {
                if (HgRealHw.HasSession)
                {
                    HgRealHw.U2Write(_Write.Register, _Write.SetBits(0, 29, value));
                }
            }
        }

        internal uint WriteStop
        {
            get
            {
                uint ret = uint.MaxValue;

                if (HgRealHw.HasSession)
                {
                    ret = Convert.ToUInt32(_Write.GetBits(32, 29));
                }

                return ret;
            }
            set
            {
                if (HgRealHw.HasSession)
                {
                    HgRealHw.U2Write(_Write.Register, _Write.SetBits(32, 29, value));
                }
            }
        }

        internal uint ReadStart
        {
            get
            {
                uint ret = uint.MaxValue;

                if (HgRealHw.HasSession)
                {
                    ret = Convert.ToUInt32(_Read.GetBits(0, 29));
                }

                return ret;
            }
            set
            {
                if (HgRealHw.HasSession)
                {
                    HgRealHw.U2Write(_Read.Register, _Read.SetBits(0, 29, value));
                }
            }
        }

        internal uint ReadStop
        {
            get
            {
                uint ret = uint.MaxValue;

                if (HgRealHw.HasSession)
                {
                    ret = Convert.ToUInt32(_Read.GetBits(32, 29));
                }

                return ret;
            }
            set
            {
                if (HgRealHw.HasSession)
                {
                    HgRealHw.U2Write(_Read.Register, _Read.SetBits(32, 29, value));
                }
            }
        }

        internal bool ReadNotWrite
        {
            get
            {
                // True means read mode; PreLoadDram clears it to write and PostLoadDram sets it
                // again.
                if (HgRealHw.HasSession)
                    return (Convert.ToInt32(HgRealHw.U2Read((ushort)PlaybackRegs.DramReadNotWrite)) == 1);
                else
                    throw new Exception("Couldn't check the Read Not Write status, no N5101A session.");
            }
            set
            {
                if (HgRealHw.HasSession)
                {
                    UInt64 data = 1;

                    if (value == false)
                        data = 0;

                    HgRealHw.U2Write((ushort)PlaybackRegs.DramReadNotWrite, data);
                }
            }
        }

        internal UInt64 UpSampleRate
        {

            get
            {
                if (HgRealHw.HasSession)
                {
                    return HgRealHw.U2Read((ushort)PlaybackRegs.UpsampleRate);
                }
                // Without a session UInt64.MaxValue is returned as a sentinel.
                return UInt64.MaxValue;
            }
            set
            {
                if (HgRealHw.HasSession)
                {
                    HgRealHw.U2Write((ushort)PlaybackRegs.UpsampleRate, value);
                }
            }

        }

        internal void ResetSramDcm()
        {
            if (HgRealHw.HasSession)
            {
                // 0x45 is written to SramDcm before the phase adjustment steps; without a session
                // nothing at all is written.
                HgRealHw.U2Write((ushort)PlaybackRegs.SramDcm, 0x45);

                SramAdjust();
            }
        }

        private void SramAdjust()
        {
            if (HgRealHw.HasSession)
            {
                // The direction is set to 0 first, then the DCM is bumped 15 times (0x0F).
                HgRealHw.U2Write((ushort)PlaybackRegs.PhaseAdjustDirection, 0x00);

                for (int i = 0; i < 0x0F; i++)
                {
                    HgRealHw.U2Write((ushort)PlaybackRegs.BumpSramDcm, 0x00);
                }
            }
            else
            {
                throw new Exception("Unable to make adjustments for N5101 Calibration.");
            }
        }

        internal bool IsTestRun
        {
            set
            {
                // Convert.ToUInt16 turns true into 1 and false into 0; the property is write-only.
                if (HgRealHw.HasSession)
                    HgRealHw.U2Write((ushort)PlaybackRegs.TestMode, Convert.ToUInt16(value));
            }
        }

        internal bool PrechargeFifoState
        {
            set
            {
                // Write-only, with the same 1 and 0 encoding as IsTestRun.
                if (HgRealHw.HasSession)
                    HgRealHw.U2Write((ushort)PlaybackRegs.Prefill, Convert.ToUInt16(value));
            }
        }

        /// <summary>
        /// Resets the DRAM according to N5101A Engineering.
        /// This sets/clears the corresponding bits in the DRAM engine and prepares the hardware for a downlink.
        /// Should be called after N5101 power-up and before a downlinksetup.
        /// </summary>
        public void ResetDram()
        {
            // Repeats the constructor's register setup, so the engine can be restored after
            // power-up without a new instance.
            InitializeDram();
        }

        public UInt64 PlaybackNumberOfSamples
        {
            get
            {
                // Two samples per address unit, using integer division: a ReadStop of 9999 gives
                // 4999, and the no-session uint.MaxValue gives 2147483647.
                return ReadStop / 2;
            }

        }

        /// <summary>
        /// Loads DRAM either predetermined IQ zero settings or the addresses where they'll be written.
        /// </summary>
        /// <param name="totalByteLength">Total bytes to be written, starting at address zero.</param>
        public void PreLoadDram(UInt32 totalByteLength)
        {
            try
            {
                #region Reset DRAM
                
                // Without a session the DramNotSram getter throws, and the catch below rewraps
                // that error.
                if (!DramNotSram)
                    throw new Exception("DRAM not set as playback source. Try again.");

                // The reset is pulsed high then low, then ResetComplete is polled every 10 ms with
                // no time limit.
                ResetNotRunning = true;
                ResetNotRunning = false;
                while (!ResetComplete)
                {
                    System.Threading.Thread.Sleep(10);

                }

                //Go to write mode
                ReadNotWrite = false;

                #endregion

                #region Write zeros onhe DRAM

                // 153600 zero bytes cover write addresses 0 to 19199 (153600 / 8 - 1) and are
                // streamed before the waveform window is set.
                int size = 153600;
                byte[] data = new byte[size];

                for(int i = 0; i < size; i++)
                {
                    data[i] = 0;
                }

                WriteStart = 0;
                WriteStop = (uint)(size / 8) - 1;

                //write zeros onto DRAM before the actual data
                LoadDram(data);
                // Waits 250 ms after the zero fill before the write window is set up again.
                System.Threading.Thread.Sleep(250);

                #endregion THEN MOVE ON TO PRELOAD THE WAVEFORM

                WriteStart = 0;
                // The waveform window starts at address 0. For 80000 bytes _stopAddr is 80000 / 8
                // - 1 = 9999; below 8 bytes the unsigned subtraction wraps to uint.MaxValue.
                _stopAddr = (totalByteLength / 8) - 1;
                WriteStop = _stopAddr;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception with the original message appended,
                // and the original is not kept as the inner exception.
                throw new Exception("Error occured while trying to load the N5101A DRAM. (Pre)" + ex.Message);
            }
        }

        /// <summary>
        /// Resets the DRAM engine in preparation for playback, needs the _stopAddr variable correctly set.
        /// </summary>
        public void PostLoadDram()
        {
            try
            {
                //Prepare DRAM for playback reset.
                ReadStart = 0;
                // _stopAddr is set only by PreLoadDram, so this must follow it; otherwise the
                // field is still 0 and the read window ends at address 0.
                ReadStop = _stopAddr;
                // Read mode is switched on only after the read window is in place.
                ReadNotWrite = true;
            }
            catch (Exception ex)
            {
                throw new Exception("Error occured while trying to load the N5101A DRAM. (Post)" + ex.Message);
            }
        }                        

        /// <summary>
        /// copies the supplied data byte array into DRAM for playback purposes.
        /// </summary>
        /// <param name="data"></param>
        public void LoadDram(byte[] data)
        {
            try
            {
                #region write file to DRAM Streaming Buffer             

                int bytes = data.Length; 

                // One streaming buffer, sized to the whole array, is allocated on each call.
                StreamingBuffer dmaBuf = HgRealHw.Session.AllocStreamingBuffer(bytes);
                try
                {
                    // Copies dmaBuf.Length bytes from the start of data into the buffer at
                    // dmaBuf.Offset.
                    System.Array.Copy(data, 0, dmaBuf.Bytes, dmaBuf.Offset, dmaBuf.Length);

                    HgRealHw.Session.StreamToU2(dmaBuf);
                }
                finally
                {
                    // Freed in finally, so the buffer is released even when StreamToU2 throws.
                    dmaBuf.Free();
                }


                #endregion

            }
            catch (Exception ex)
            {
                // Errors are rewrapped as in the pre and post steps, but without a (Pre) or (Post)
                // tag.
                throw new Exception("Error occured while trying to load the N5101A DRAM. " + ex.Message);
            }
        }
        
    }
}
