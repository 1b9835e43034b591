/*
 * Caches one register's 64-bit value so callers can read and replace bit fields locally:
 * Initialize loads it from the address given to the constructor, GetBits and SetBits work only on
 * the cache, and nothing here writes it back.
 */
using System;
using Agilent.BasebandStudio.N5101A;

namespace Agilent.BasebandStudio.N5103.Hardware
{
    class RegisterMap
    {
        private UInt64 _val;
        private UInt16 _reg;

        public RegisterMap(UInt16 reg)
        {
            _reg = reg;
        }


        public UInt64 GetBits(int indx, int nBits)
        {
            UInt64 temp = _val >> indx;
            // A 64-bit field is special-cased because C# masks shift counts to six bits, which
            // would make the mask 0. Example: indx 4, nBits 3 on 0xF0 gives 7.
            UInt64 mask = nBits == 64 ? UInt64.MaxValue : ~(UInt64.MaxValue << nBits);
            return temp & mask;
        }

        public UInt64 SetBits(int indx, int nBits, UInt64 val)
        {
            // first invert the mask
            UInt64 temp = (nBits == 64 ? UInt64.MaxValue : ~(UInt64.MaxValue << nBits)) << indx; // so many bytes shifted by index to the right
            _val = _val & ~temp;

            // then set the bits
            temp = val << indx;
            _val = _val | temp;
            return _val;
        }

        public void Initialize(N5101ASession session)
        {
            _val = HgRealHw.U2Read(_reg);
        }

        public UInt16 Register
        {
            get
            {
                return _reg;
            }
        }

        public UInt64 Value
        {
            get
            {
                return _val;
            }
            set
            {
                _val = value;
            }
        }
    }
}
