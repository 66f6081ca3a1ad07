/*
 * Bit helpers over a 32-bit int: BitSetLogic sets, clears and tests single bits or masks, and
 * BitBool stores booleans on top of it with inverted meaning. In BitBool a clear bit reads as true
 * and a set bit reads as false, so a flag of 0 means every stored boolean is true.
 */
namespace MUEngine
{
    class BitBool
    {
        /// <summary>
        /// Sets the bit when val is false and clears it when val is true; e.g. SetBool(0, 3, false)
        /// returns 8.
        /// </summary>
        public static int SetBool(int flag, int idx, bool val)
        {
            flag = BitSetLogic.ChangeBit(flag, idx, !val);
            return flag;
        }
        /// <summary>
        /// True only when no bit at all is set.
        /// </summary>
        public static bool IsTrue(int flag)
        {
            return flag == 0 ;
        }

        public static bool IsTrue(int flag , int idx)
        {
            bool isBitSet = BitSetLogic.IsBitSet(flag, idx);
            return !isBitSet;
        }

        /// <summary>
        /// True only when none of the mask's bits are set.
        /// </summary>
        public static bool IsTrueByMask(int flag, int mask)
        {
            bool isBitSet = BitSetLogic.IsBitSetByMask(flag, mask);
            return !isBitSet;
        }
    }

    static class BitSetLogic
    {
        public static int ChangeBit(int val, int bit, bool set)
        {
            if (set)
            {
                return SetBit(val, bit);
            }
            else
            {
                return UnsetBit(val, bit);
            }
        }

        public static int SetBit(int val, int bit)
        {
            int flag = 1 << bit;
            return val | flag;
        }

        public static int UnsetBit(int val, int bit)
        {
            int flag = 1 << bit;
            return val & ~flag;
        }

        public static bool IsBitSet(int val, int bit)
        {
            int flag = 1 << bit;
            return (val & flag) != 0;
        }

        public static bool IsBitSetByMask(int val, int mask)
        {
            return (val & mask) != 0 ;
        }

        /// <summary>
        /// Clearing the mask leaves only bits from_idx through to_idx of bit_flag; e.g. for
        /// from_idx 2 and to_idx 4, 0xFF becomes 0x1C.
        /// </summary>
        public static int ClearBitVal(int bit_flag, int from_idx, int to_idx)
        {
            int flag = GetBitMask(bit_flag, from_idx, to_idx);
            return bit_flag & (~flag);
        }

        /// <summary>
        /// Builds a mask of every bit outside from_idx..to_idx: ~(-1 &lt;&lt; from_idx) covers the
        /// bits below from_idx, and -1 &lt;&lt; (to_idx + 1) covers the bits above to_idx.
        /// </summary>
        static int GetBitMask(int bit_flag, int from_idx, int to_idx)
        {
            int mask = -1;
            int high_mask = ~(mask << from_idx);
            int low_mask = mask << (to_idx + 1);
            mask = high_mask | low_mask;
            return mask;
        }
    }
}
