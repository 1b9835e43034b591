using System;
using System.Threading;

namespace Agilent.BasebandStudio.N5103.Hardware
{
    /// <summary>
    /// This HAL models the operation of an Atmel 250x0A EEPROM.
    /// </summary>
    public class AtmelAT250x0A
    {
        /// <summary>
        /// These three addresses are the instruction, write-data and read-data registers used
        /// below.
        /// </summary>
        private const ushort InstructionAddress = 33667;
        private const ushort WriteDataAddress = 33924;
        private const ushort ReadDataAddress = 34181;

        public AtmelAT250x0A()
        {
        }

        ///<summary>
        ///This writes to the DOWNEEPROMMODE register to
        ///initialize the EEPROM. It will go undone when the EEPROM button has been clicked. 
        ///This is acceptable even if you're writing bytes as the programming 
        ///instructions will follow the initialization command immediately.       
        ///</summary>
        public void Init()
        {//write 2 into the DOWNEEPROMMODE reg
            // Mode 2 must be set before Read or Write; Finish sets it back to 0.
            HgRealHw.U2Write(34695, 2);
        }

        ///<summary>
        ///This writes to the DOWNEEPROMMODE register to tell the FPGA 
        ///that no bytes will be written or read from the downlink FPGA.
        ///</summary>
        public void Finish()
        {//write 0 into the DOWNEEPROMMODE reg
            HgRealHw.U2Write(34695, 0);
        }

        ///<summary>
        ///This reads a byte from the designated address supplied to the function.
        ///To read from the downlink fpga we must first clear whatever is in the instruction word, 
        ///then we specify the byte address (10-bit address) and finally we specify the instruction code 
        ///which is just 4 for a read. 
        ///Note that the instruction word is used for read only operations; thus it can be left as is for further reads
        ///without much difficulty.       
        ///</summary>
        public byte Read(byte address)
        {
            // Pauses about a millisecond before each read, matching the pause after each write, so
            // back-to-back accesses are spaced out.
            Thread.Sleep(0x0001);
            //write 0 into the DOWNEEPROMINSTRUCTION reg
            HgRealHw.U2Write(InstructionAddress, 0);
            //create a 32-bit value composed of the read instruction and the address
            UInt64 instruction = ((UInt64)(address)) << 3;
            // The low three bits hold the instruction code (4 reads) and the address sits above
            // them. For example, address 10 gives 10 << 3 | 4 = 84. A byte address reaches at most
            // 255 << 3 | 4 = 2044.
            instruction |= 0x0004;
            //write it to the DOWNEEPROMINSTRUCTION reg
            HgRealHw.U2Write(InstructionAddress, instruction);
            //read the DOWNEEPROMREC reg, return this value now as we don't need to put it into a register - that's for writing.
            return (byte)HgRealHw.U2Read(ReadDataAddress);
        }

        ///<summary>
        ///This writes a byte to the designated address supplied to the function.
        ///To write from the downlink fpga we must first clear whatever is in the instruction word, 
        ///then we specify the byte data to write (byte length) after which we specify 
        ///the byte address (10-bit address) and finally we specify the instruction code 
        ///which is just 5 for a write. 
        ///Note that the instruction word is used for read only operations; thus it can be left as is for further reads
        ///without much difficulty.  
        /// Note: the instruction to write should be a 32-bit value no smaller than 8-bits.
        ///       We may not write just bytes to the FPGA thus we must provide 
        ///       anything that exceeds 8 bits and is still within 32 bits.
        ///       Bits 3-4 must be 0 to maintain the write instruction code.
        ///</summary>
        public void Write(byte address, UInt16 data)
        {
            //write 0 into the DOWNEEPROMINSTRUCTION reg
            HgRealHw.U2Write(InstructionAddress, 0);
            //because we need a _32 bit_ value to instruct the downlink fpga we apply a UInt16 which
            //would be 16 bits long.
            HgRealHw.U2Write(WriteDataAddress, data);
            //now we can write the address and the instruction code
            //create a 32-bit value composed of the write code and the address
            UInt64 instruction = ((UInt64)(address)) << 3;
            // Code 5 writes, so address 10 gives 85. The data register is loaded before this
            // instruction word is issued; keep that order.
            instruction |= 0x0005;
            //write it to the DOWNEEPROMINSTRUCTION reg
            HgRealHw.U2Write(InstructionAddress, instruction);

            // Pauses about a millisecond after issuing the write, before the next access.
            Thread.Sleep(0x0001);
        }

        ///<summary>
        ///Always reports that the EEPROM is ready to be read.
        ///</summary>
        public bool ReadyToRead()
        {
            return true;
        }


        ///<summary>
        ///Always reports that the EEPROM is ready to be written.
        ///</summary>
        public bool ReadyToWrite()
        {
            return true;
        }

    }
}
