// Stand-in for Agilent's N5101A PCI card driver (Agilent.BasebandStudio.N5101A), a device that cannot be had here.
// It models one board with only what the library calls: U2 registers that hold what was last written,
// the CPRI FPGA's DONE bit, the DRAM reset, the N5103's Atmel EEPROM behind its instruction registers,
// one byte FIFO for streaming, and the barcode in the card's flash. Every transfer completes at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Agilent.BasebandStudio.N5101A
{
    /// <summary>
    /// Finds the N5101A cards: the stand-in has one.
    /// </summary>
    public static class N5101AExplorer
    {
        private static N5101AResource _board = new N5101AResource();

        /// <summary>
        /// Lists the cards found.
        /// </summary>
        public static N5101AResourceList Discover()
        {
            return new N5101AResourceList(new N5101AResource[] { _board });
        }
    }

    /// <summary>
    /// The cards that a discovery found.
    /// </summary>
    public class N5101AResourceList
    {
        private N5101AResource[] _resources;

        internal N5101AResourceList(N5101AResource[] resources)
        {
            _resources = resources;
        }

        /// <summary>
        /// The number of cards.
        /// </summary>
        public int Count
        {
            get { return _resources.Length; }
        }

        /// <summary>
        /// The card at an index.
        /// </summary>
        public N5101AResource this[int index]
        {
            get { return _resources[index]; }
        }
    }

    /// <summary>
    /// One N5101A card: its U2 registers, the N5103 EEPROM and its flash.
    /// </summary>
    public class N5101AResource
    {
        #region Board registers

        private const ushort DramInit = 44;
        private const ushort DramStatus = 47;
        private const ushort EepromInstruction = 0x8383;
        private const ushort EepromWriteData = 0x8484;
        private const ushort EepromReadData = 0x8585;
        internal const ushort CpriFpgaStatus = 0x8282;

        #endregion

        private Dictionary<ushort, ulong> _registers = new Dictionary<ushort, ulong>();
        private byte[] _eeprom = new byte[1024];
        private bool _acquired;
        private N5101AFlash _flash = new N5101AFlash();

        internal N5101AResource()
        {
        }

        /// <summary>
        /// Takes the card for one caller; false while another caller holds it.
        /// </summary>
        public bool Acquire(TimeSpan timeout)
        {
            lock (this)
            {
                if (_acquired)
                    return false;
                _acquired = true;
                return true;
            }
        }

        /// <summary>
        /// Gives the card back.
        /// </summary>
        public void Release()
        {
            lock (this)
            {
                _acquired = false;
            }
        }

        /// <summary>
        /// Creates a session on the card.
        /// </summary>
        public N5101ASession CreateSession()
        {
            return new N5101ASession(this);
        }

        internal N5101AFlash Flash
        {
            get { return _flash; }
        }

        internal ulong ReadRegister(ushort reg)
        {
            lock (_registers)
            {
                ulong val;
                _registers.TryGetValue(reg, out val);
                return val;
            }
        }

        internal void WriteRegister(ushort reg, ulong val)
        {
            lock (_registers)
            {
                _registers[reg] = val;
                if (reg == DramInit)
                {
                    _registers[DramStatus] = ReadRegister(DramStatus) | 1;
                }
                else if (reg == EepromInstruction)
                {
                    int address = (int)((val >> 3) & 0x3FF);
                    if ((val & 0x7) == 5)
                        _eeprom[address] = (byte)ReadRegister(EepromWriteData);
                    else if ((val & 0x7) == 4)
                        _registers[EepromReadData] = _eeprom[address];
                }
            }
        }
    }

    /// <summary>
    /// A session on an N5101A card.
    /// </summary>
    public class N5101ASession
    {
        private N5101AResource _board;
        private Queue<byte> _fifo = new Queue<byte>();

        internal N5101ASession(N5101AResource board)
        {
            _board = board;
        }

        #region Session state

        /// <summary>
        /// Opens the session.
        /// </summary>
        public void Open()
        {
            IsOpen = true;
        }

        /// <summary>
        /// Closes the session.
        /// </summary>
        public void Close()
        {
            IsOpen = false;
        }

        /// <summary>
        /// True while the session is open.
        /// </summary>
        public bool IsOpen { get; private set; }

        /// <summary>
        /// Locks the card during a configuration.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// The rear panel LED.
        /// </summary>
        public bool RearPanelLed { get; set; }

        /// <summary>
        /// Application signal 0 to U2.
        /// </summary>
        public bool AppSignal0ToU2 { get; set; }

        /// <summary>
        /// Application signal 1 to U2.
        /// </summary>
        public bool AppSignal1ToU2 { get; set; }

        /// <summary>
        /// Application signal 2 to U2.
        /// </summary>
        public bool AppSignal2ToU2 { get; set; }

        /// <summary>
        /// Application signal 3 to U2.
        /// </summary>
        public bool AppSignal3ToU2 { get; set; }

        /// <summary>
        /// Application signal 0 from U2: true while the streaming FIFO holds data.
        /// </summary>
        public bool AppSignal0FromU2
        {
            get
            {
                lock (_fifo)
                {
                    return _fifo.Count > 0;
                }
            }
        }

        /// <summary>
        /// The card's flash.
        /// </summary>
        public N5101AFlash Flash
        {
            get { return _board.Flash; }
        }

        /// <summary>
        /// Loads an image into the U2 FPGA.
        /// </summary>
        public void ConfigureU2(Stream bitstream, int length)
        {
        }

        #endregion

        #region Registers

        /// <summary>
        /// Writes a U2 register.
        /// </summary>
        public IAsyncResult BeginWriteU2Register(ushort reg, ulong val, AsyncCallback callback)
        {
            _board.WriteRegister(reg, val);
            return CompletedResult.Complete(0, callback);
        }

        /// <summary>
        /// Ends a register write.
        /// </summary>
        public void EndWriteU2Register(IAsyncResult result)
        {
        }

        /// <summary>
        /// Cancels a register write.
        /// </summary>
        public void CancelWriteU2Register(IAsyncResult result)
        {
        }

        /// <summary>
        /// Reads a U2 register.
        /// </summary>
        public IAsyncResult BeginReadU2Register(ushort reg, AsyncCallback callback)
        {
            return CompletedResult.Complete(_board.ReadRegister(reg), callback);
        }

        /// <summary>
        /// Ends a register read with the value read.
        /// </summary>
        public ulong EndReadU2Register(IAsyncResult result)
        {
            return ((CompletedResult)result).Value;
        }

        #endregion

        #region Streaming

        /// <summary>
        /// Allocates a DMA buffer.
        /// </summary>
        public StreamingBuffer AllocStreamingBuffer(int size)
        {
            return new StreamingBuffer(size);
        }

        /// <summary>
        /// Streams a whole buffer to U2.
        /// </summary>
        public void StreamToU2(StreamingBuffer buf)
        {
            Send(buf.Bytes, buf.Offset, buf.Length);
        }

        /// <summary>
        /// Streams 64-bit words to U2.
        /// </summary>
        public void StreamToU2(ulong[] data)
        {
            foreach (ulong word in data)
            {
                Send(BitConverter.GetBytes(word), 0, 8);
            }
        }

        /// <summary>
        /// Streams an image through U2 into the CPRI FPGA, which then reports DONE.
        /// </summary>
        public void StreamToU2(StreamingBuffer buf, int offset, int count, TimeSpan timeout)
        {
            _board.WriteRegister(N5101AResource.CpriFpgaStatus, _board.ReadRegister(N5101AResource.CpriFpgaStatus) | 1);
        }

        /// <summary>
        /// Streams part of a buffer to U2.
        /// </summary>
        public IAsyncResult BeginStreamToU2(StreamingBuffer buf, int offset, int count, AsyncCallback callback)
        {
            Send(buf.Bytes, offset, count);
            return CompletedResult.Complete(0, callback);
        }

        /// <summary>
        /// Ends a stream to U2.
        /// </summary>
        public void EndStreamToU2(IAsyncResult result)
        {
        }

        /// <summary>
        /// Fills part of a buffer from U2's stream, with zeros once it runs dry.
        /// </summary>
        public IAsyncResult BeginStreamFromU2(StreamingBuffer buf, int offset, int count, AsyncCallback callback)
        {
            lock (_fifo)
            {
                for (int i = 0; i < count; i++)
                {
                    buf.Bytes[offset + i] = _fifo.Count > 0 ? _fifo.Dequeue() : (byte)0;
                }
            }
            return CompletedResult.Complete((ulong)count, callback);
        }

        /// <summary>
        /// Ends a stream from U2.
        /// </summary>
        public void EndStreamFromU2(IAsyncResult result)
        {
        }

        /// <summary>
        /// Cancels a stream from U2.
        /// </summary>
        public void CancelStreamFromU2(IAsyncResult result)
        {
        }

        private void Send(byte[] bytes, int offset, int count)
        {
            lock (_fifo)
            {
                for (int i = 0; i < count; i++)
                {
                    _fifo.Enqueue(bytes[offset + i]);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// A DMA buffer of an N5101A session.
    /// </summary>
    public class StreamingBuffer
    {
        internal StreamingBuffer(int size)
        {
            Bytes = new byte[size];
            Length = size;
        }

        /// <summary>
        /// The buffer's bytes.
        /// </summary>
        public byte[] Bytes { get; private set; }

        /// <summary>
        /// Where the buffer's data starts in Bytes.
        /// </summary>
        public int Offset { get; private set; }

        /// <summary>
        /// The buffer's length in bytes.
        /// </summary>
        public int Length { get; private set; }

        /// <summary>
        /// Gives the buffer back.
        /// </summary>
        public void Free()
        {
            Bytes = null;
            Length = 0;
        }
    }

    /// <summary>
    /// The card's flash.
    /// </summary>
    public class N5101AFlash
    {
        private N5101AUtilityArea _utilityArea = new N5101AUtilityArea();

        /// <summary>
        /// The flash's utility area.
        /// </summary>
        public N5101AUtilityArea UtilityArea
        {
            get { return _utilityArea; }
        }
    }

    /// <summary>
    /// The utility area of the card's flash.
    /// </summary>
    public class N5101AUtilityArea
    {
        private string _barCode = string.Empty;

        /// <summary>
        /// The card's barcode.
        /// </summary>
        public string BarCode
        {
            get { return _barCode; }
            set { _barCode = value; }
        }
    }

    /// <summary>
    /// The result of a transfer that completed at once.
    /// </summary>
    internal class CompletedResult : IAsyncResult
    {
        private ManualResetEvent _waitHandle;

        internal ulong Value;

        internal static CompletedResult Complete(ulong value, AsyncCallback callback)
        {
            CompletedResult result = new CompletedResult();
            result.Value = value;
            if (callback != null)
                callback(result);
            return result;
        }

        public object AsyncState
        {
            get { return null; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                if (_waitHandle == null)
                    _waitHandle = new ManualResetEvent(true);
                return _waitHandle;
            }
        }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }
    }
}
