namespace Zentevik.EvvaVex.Private.Base.Utilities
{
    /// <summary>Copies between the signed arrays of COM and the unsigned ones of .NET.</summary>
    public static class NativeUtilities
    {
        public static class Copy
        {
            public static void Int32sToUInt32s(int[] source, uint[] destination, int count)
            {
                for (int i = 0; i < count; i++)
                    destination[i] = unchecked((uint)source[i]);
            }

            public static void UInt32sToInt32s(uint[] source, int[] destination, int count)
            {
                for (int i = 0; i < count; i++)
                    destination[i] = unchecked((int)source[i]);
            }
        }
    }
}
