/*
 * Serves file contents as a looping in-memory stream: the constructor copies the whole file into a
 * MemoryStream, and BeginRead and EndRead wrap the stream's asynchronous read, restarting at the
 * beginning whenever a request would pass the end. Any failure while loading is rethrown as one
 * exception that wraps the cause.
 */
using System;
using System.IO;

namespace Agilent.BasebandStudio.N5103.Hardware
{
    public class SimulatedData
    {
        MemoryStream _memStream;
        string _FileName;

        public SimulatedData(string filename, int length)
        {
            //preload stream
            OpenSimulatedDataFile(filename, length);
        }
        private void OpenSimulatedDataFile(string filename, int length)
        {
            // The copy goes through this 4 MiB buffer; length only sets the starting capacity, so
            // a file larger than length still loads in full as the stream grows.
            byte[] buffer = new byte[4194304];
            _FileName = filename;
            try
            {
                //preload the stream
                using FileStream fs = new FileStream(_FileName, FileMode.Open, FileAccess.Read);
                _memStream = new MemoryStream(length);
                int readLength=0;
                while (fs.Position < fs.Length)
                {
                    readLength = fs.Read(buffer, 0, buffer.Length);
                    _memStream.Write(buffer, 0, readLength);
                }
                fs.Close();
                // Rewinds after loading so the first read starts at byte zero.
                _memStream.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to open the simulated data file", ex);
            }
        }
        public IAsyncResult BeginRead(ref Agilent.BasebandStudio.N5101A.StreamingBuffer buf, int offset, int count)
        {
            if (_memStream != null)
            {
                // Example: with a 10-byte stream at position 8, a request for 4 bytes rewinds to 0
                // first; a request longer than the whole stream still rewinds and then returns
                // fewer bytes.
                if (_memStream.Position + count > _memStream.Length)
                {
                    //rewind
                    _memStream.Seek(0, SeekOrigin.Begin);
                }

                return _memStream.BeginRead(buf.Bytes, offset, count, null, null);
            }
            else
                return null;
        }
        /// <summary>
        /// Returns the byte count from the matching BeginRead; 0 when no stream is loaded.
        /// </summary>
        public int EndRead(IAsyncResult iasr)
        {
            if (_memStream != null)
                return _memStream.EndRead(iasr);
            else
                return 0;
        }
    }
}
