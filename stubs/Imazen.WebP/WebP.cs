// Replacement for the members of the library Imazen.WebP that the add-on calls, doing the real
// work through the system libwebp (Debian package libwebp7, libwebp.so.7) by P/Invoke.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Imazen.WebP.Extern
{
    /// <summary>
    /// Entry points of the native libwebp.
    /// </summary>
    internal static class NativeMethods
    {
        private const string DLL = "libwebp.so.7";

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WebPGetDecoderVersion();

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WebPGetInfo(byte[] pData, UIntPtr pDataSize, out int pWidth, out int pHeight);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr WebPDecodeBGRAInto(byte[] pData, UIntPtr pDataSize, IntPtr pOutput, UIntPtr pOutputSize, int pOutputStride);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern UIntPtr WebPEncodeBGRA(IntPtr pBgra, int pWidth, int pHeight, int pStride, float pQuality, out IntPtr pOutput);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void WebPFree(IntPtr pPointer);
    }

    /// <summary>
    /// Loading of the native libwebp.
    /// </summary>
    public static class LoadLibrary
    {
        /// <summary>
        /// Checks that libwebp.so.7 can be loaded and called; throws if it cannot.
        /// </summary>
        public static void LoadWebPOrFail()
        {
            try
            {
                NativeMethods.WebPGetDecoderVersion();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is BadImageFormatException)
            {
                throw new DllNotFoundException("The native WebP library libwebp.so.7 could not be loaded (Debian package libwebp7): " + ex.Message, ex);
            }
        }
    }
}

namespace Imazen.WebP
{
    using Imazen.WebP.Extern;

    /// <summary>
    /// Decodes WebP data into a bitmap.
    /// </summary>
    public class SimpleDecoder
    {
        /// <summary>
        /// Decodes the first pLength bytes of pData into a new 32-bit ARGB bitmap.
        /// </summary>
        public Bitmap DecodeFromBytes(byte[] pData, long pLength)
        {
            if (pData == null)
            {
                throw new ArgumentNullException(nameof(pData));
            }
            if (pLength < 0 || pLength > pData.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(pLength));
            }

            int tmpWidth;
            int tmpHeight;
            if (NativeMethods.WebPGetInfo(pData, (UIntPtr)(ulong)pLength, out tmpWidth, out tmpHeight) == 0)
            {
                throw new InvalidDataException("The data is not a valid WebP image.");
            }

            Bitmap tmpBitmap = new Bitmap(tmpWidth, tmpHeight, PixelFormat.Format32bppArgb);
            BitmapData tmpDaten = tmpBitmap.LockBits(new Rectangle(0, 0, tmpWidth, tmpHeight), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            IntPtr tmpErgebnis;
            try
            {
                tmpErgebnis = NativeMethods.WebPDecodeBGRAInto(pData, (UIntPtr)(ulong)pLength, tmpDaten.Scan0,
                    (UIntPtr)(ulong)((long)tmpDaten.Stride * tmpHeight), tmpDaten.Stride);
            }
            finally
            {
                tmpBitmap.UnlockBits(tmpDaten);
            }

            if (tmpErgebnis == IntPtr.Zero)
            {
                tmpBitmap.Dispose();
                throw new InvalidDataException("The WebP image could not be decoded.");
            }
            return tmpBitmap;
        }
    }

    /// <summary>
    /// Encodes a bitmap as lossy WebP.
    /// </summary>
    public class SimpleEncoder
    {
        /// <summary>
        /// Writes pFrom as WebP to pTo; pQuality runs from 0 (smallest) to 100 (best).
        /// </summary>
        public void Encode(Bitmap pFrom, Stream pTo, float pQuality)
        {
            if (pFrom == null)
            {
                throw new ArgumentNullException(nameof(pFrom));
            }
            if (pTo == null)
            {
                throw new ArgumentNullException(nameof(pTo));
            }

            BitmapData tmpDaten = pFrom.LockBits(new Rectangle(0, 0, pFrom.Width, pFrom.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            IntPtr tmpAusgabe = IntPtr.Zero;
            try
            {
                ulong tmpGroesse = (ulong)NativeMethods.WebPEncodeBGRA(tmpDaten.Scan0, tmpDaten.Width, tmpDaten.Height, tmpDaten.Stride,
                    Math.Max(0f, Math.Min(100f, pQuality)), out tmpAusgabe);
                if (tmpGroesse == 0 || tmpAusgabe == IntPtr.Zero)
                {
                    throw new InvalidOperationException("The bitmap could not be encoded as WebP.");
                }

                byte[] tmpBytes = new byte[tmpGroesse];
                Marshal.Copy(tmpAusgabe, tmpBytes, 0, tmpBytes.Length);
                pTo.Write(tmpBytes, 0, tmpBytes.Length);
            }
            finally
            {
                if (tmpAusgabe != IntPtr.Zero)
                {
                    NativeMethods.WebPFree(tmpAusgabe);
                }
                pFrom.UnlockBits(tmpDaten);
            }
        }
    }
}
