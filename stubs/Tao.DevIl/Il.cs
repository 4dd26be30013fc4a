// A stand-in for Tao.DevIl, written from what the tile-map loader calls: the DevIL image library
// (Debian's libdevil1c2) through P/Invoke, with DevIL's own constant values.
using System;
using System.Runtime.InteropServices;

namespace Tao.DevIl
{
    /// <summary>
    /// Unlike Tao.DevIl, which wraps most of DevIL, this stub binds only eight functions and four
    /// constants.
    /// </summary>
    public static class Il
    {
        private const string library = "libIL.so.1";

        public const int IL_RGBA = 0x1908;
        public const int IL_UNSIGNED_BYTE = 0x1401;
        public const int IL_IMAGE_WIDTH = 0x0DE4;
        public const int IL_IMAGE_HEIGHT = 0x0DE5;

        [DllImport(library)]
        public static extern void ilInit();

        [DllImport(library)]
        public static extern void ilGenImages(int num, out int images);

        [DllImport(library)]
        public static extern void ilBindImage(int image);

        [DllImport(library, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ilLoadImage(string fileName);

        [DllImport(library)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ilConvertImage(int destFormat, int destType);

        [DllImport(library)]
        public static extern int ilGetInteger(int mode);

        [DllImport(library)]
        public static extern IntPtr ilGetData();

        [DllImport(library)]
        public static extern void ilDeleteImages(int num, ref int images);
    }
}
