// Stand-in for Windows' own Chinese conversion behind Microsoft.VisualBasic.Strings.StrConv,
// which Mono does not do. It holds only what the CommonTools add-in calls and hands the work to
// Debian's OpenCC (packages libopencc1.1 and libopencc-data), UTF-8 in and out.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.VisualBasic
{
    public enum VbStrConv
    {
        SimplifiedChinese = 256,
        TraditionalChinese = 512
    }

    public static class Strings
    {
        private const string OpenCC = "libopencc.so.1.1";

        [DllImport(OpenCC)]
        private static extern IntPtr opencc_open(string configFileName);

        [DllImport(OpenCC)]
        private static extern IntPtr opencc_convert_utf8(IntPtr opencc, byte[] input, UIntPtr length);

        [DllImport(OpenCC)]
        private static extern void opencc_convert_utf8_free(IntPtr str);

        [DllImport(OpenCC)]
        private static extern int opencc_close(IntPtr opencc);

        public static string StrConv(string str, VbStrConv conversion, int localeID)
        {
            IntPtr opencc = opencc_open(conversion == VbStrConv.TraditionalChinese ? "s2t.json" : "t2s.json");
            // OpenCC returns (opencc_t)-1 when its configuration cannot be opened.
            if (opencc == new IntPtr(-1))
            {
                throw new InvalidOperationException("OpenCC could not open its configuration (libopencc-data)");
            }
            try
            {
                byte[] input = Encoding.UTF8.GetBytes(str);
                IntPtr output = opencc_convert_utf8(opencc, input, new UIntPtr((uint)input.Length));
                if (output == IntPtr.Zero)
                {
                    throw new InvalidOperationException("OpenCC could not convert the text");
                }
                try
                {
                    int length = 0;
                    while (Marshal.ReadByte(output, length) != 0)
                    {
                        length++;
                    }
                    byte[] converted = new byte[length];
                    Marshal.Copy(output, converted, 0, length);
                    return Encoding.UTF8.GetString(converted);
                }
                finally
                {
                    opencc_convert_utf8_free(output);
                }
            }
            finally
            {
                opencc_close(opencc);
            }
        }
    }
}
