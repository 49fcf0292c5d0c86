/*
 * Converts numeric values between host byte order and a fixed big-endian or little-endian order.
 * Each public GetBigEndian or GetLittleEndian overload checks BitConverter.IsLittleEndian. It then
 * either returns the value unchanged or passes it to the private swapByteOrder overload for its
 * type. The same call therefore works in both directions, and applying it twice gives back the
 * original value.
 */
using System;

namespace Net
{
    public class Converter
    {
        /// <summary>
        /// On a little-endian host, 0x11223344 comes back as 0x44332211, which puts the most
        /// significant byte first in memory. On a big-endian host the value is already in that
        /// order.
        /// </summary>
        public static int GetBigEndian(int value)
        {
            if (BitConverter.IsLittleEndian)
                return swapByteOrder(value);
            else return value;
        }
        public static ushort GetBigEndian(ushort value)
        {
            if (BitConverter.IsLittleEndian)
                return swapByteOrder(value);
            else return value;
        }
        public static uint GetBigEndian(uint value)
        {
            if (BitConverter.IsLittleEndian)
                return swapByteOrder(value);
            else return value;
        }
        public static long GetBigEndian(long value)
        {
            if (BitConverter.IsLittleEndian)
                return swapByteOrder(value);
            else return value;
        }
        public static double GetBigEndian(double value)
        {
            if (BitConverter.IsLittleEndian)
                return swapByteOrder(value);
            else return value;
        }
        /// <summary>
        /// There is no float swap overload, so the bits are reinterpreted as an int, swapped and
        /// reinterpreted back. The resulting float may be NaN or an unrelated number; it only has
        /// meaning as raw bytes.
        /// </summary>
        public static float GetBigEndian(float value)
        {
            if (BitConverter.IsLittleEndian)
                return BitConverter.Int32BitsToSingle(swapByteOrder(BitConverter.SingleToInt32Bits(value)));
            else return value;
        }

        /// <summary>
        /// The little-endian overloads mirror the big-endian ones: unchanged on a little-endian
        /// host, swapped otherwise. This group has no long or float overload.
        /// </summary>
        public static int GetLittleEndian(int value)
        {
            if (BitConverter.IsLittleEndian)
                return value;
            else return swapByteOrder(value);
        }
        public static uint GetLittleEndian(uint value)
        {
            if (BitConverter.IsLittleEndian)
                return value;
            else return swapByteOrder(value);
        }
        public static ushort GetLittleEndian(ushort value)
        {
            if (BitConverter.IsLittleEndian)
                return value;
            else return swapByteOrder(value);
        }
        public static double GetLittleEndian(double value)
        {
            if (BitConverter.IsLittleEndian)
                return value;
            else return swapByteOrder(value);
        }

        static int swapByteOrder(int value)
        {
            // The uint mask 0xff000000 widens the expression to long. The top byte is therefore
            // masked after sign extension, and the right shift brings in zeros. The final cast
            // back to int keeps the low 32 bits.
            int v = (int)(((0x000000ff & value) << 24)
                          | ((0x0000ff00 & value) << 8)
                          | ((0x00ff0000 & value) >> 8)
                          | ((0xff000000 & value) >> 24));
            return v;
        }
        static long swapByteOrder(long value)
        {
            // Working on UInt64 keeps the right shifts logical, so a negative input does not
            // spread its sign bit into the moved bytes.
            UInt64 u = (UInt64)value;
            UInt64 v = (UInt64)(((0x00000000000000ff & u) << 56)
                                | ((0x000000000000ff00 & u) << 40)
                                | ((0x0000000000ff0000 & u) << 24)
                                | ((0x00000000ff000000 & u) << 8)
                                | ((0x000000ff00000000 & u) >> 8)
                                | ((0x0000ff0000000000 & u) >> 24)
                                | ((0x00ff000000000000 & u) >> 40)
                                | ((0xff00000000000000 & u) >> 56));

            return (long)v;
        }
        /// <summary>
        /// Swaps the two bytes, so 0x1234 becomes 0x3412.
        /// </summary>
        static ushort swapByteOrder(ushort value)
        {
            ushort v = (ushort)(((0x00ff & value) << 8) | ((0xff00 & value) >> 8));
            return v;
        }

        static uint swapByteOrder(uint value)
        {
            uint v = (uint)(((0x000000ff & value) << 24)
                            | ((0x0000ff00 & value) << 8)
                            | ((0x00ff0000 & value) >> 8)
                            | ((0xff000000 & value) >> 24));
            return v;
        }

        /// <summary>
        /// Reverses all eight bytes that BitConverter.GetBytes gives in host order, which swaps the
        /// double without any bit masks.
        /// </summary>
        static double swapByteOrder(double value)
        {
            byte[] temp = BitConverter.GetBytes(value);
            Array.Reverse(temp, 0, temp.Length);
            return BitConverter.ToDouble(temp, 0);
        }
    }
}
