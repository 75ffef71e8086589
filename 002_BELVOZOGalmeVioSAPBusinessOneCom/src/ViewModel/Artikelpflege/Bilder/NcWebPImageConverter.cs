/*
 * Converts images to and from WebP, using the Imazen WebP wrapper on System.Drawing bitmaps.
 * Encoding writes a bitmap straight into a file stream. Decoding first loads the native WebP
 * library, then reads the whole WebP file into a byte array with ReadFully, decodes it to a bitmap
 * and saves that bitmap in the requested format.
 */
using System.Linq;
using System.IO;
using System.Drawing;
using Imazen.WebP.Extern;
using Imazen.WebP;
using System.Drawing.Imaging;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Bilder
{
    public static class NcWebPImageConverter
    {
        public static void ConvertToWebp(string pImageSource)
        {
            // The output name is fixed, so each conversion into a folder replaces the earlier
            // result there, because FileMode.Create truncates an existing file.
            string webpFileName = "image123.webp";

            using (Bitmap standardBitmap = new Bitmap(pImageSource))
            {
                string  FilenameOut = Path.Combine(Path.GetDirectoryName(pImageSource), webpFileName);
                using (FileStream fsWebp = File.Open(FilenameOut, FileMode.Create))
                {
                    // 75 is the quality value handed to the encoder.
                    new SimpleEncoder().Encode(standardBitmap, fsWebp, 75);
                }
            }
        }


        public static string ConvertFromWebpToAnotherFormat(string pWebpImageSource, string pOutImageName, ImageFormat pImageFormat)
        {
            // The native WebP library is loaded before the decoder is created.
            LoadLibrary.LoadWebPOrFail();
            SimpleDecoder webPDecoder = new SimpleDecoder();

            using (Stream tempWebP = System.IO.File.Open(pWebpImageSource, FileMode.Open))
            {
                // The decoder takes a byte array and its length, so the whole file is buffered in
                // memory first.
                var webpBytes = ReadFully(tempWebP);
                using (var nBitMap = webPDecoder.DecodeFromBytes(webpBytes, webpBytes.Length))
                using (FileStream fso = new FileStream(pOutImageName, FileMode.Create))
                {
                    nBitMap.Save(fso, pImageFormat);
                }
            }

            // If no file exists at the output path after saving, the caller gets the source WebP
            // path back instead.
            FileInfo fi = new FileInfo(pOutImageName);

            if (fi.Exists)
            {
                return fi.FullName;
            }
            else
            {
                return pWebpImageSource;
            }
        }

        public static byte[] ReadFully(Stream input)
        {
            // Copies in 16 KB chunks until Read returns 0 at end of stream, so a 40 KB file stream
            // can take reads of 16, 16 and 8 KB and then 0.
            byte[] buffer = new byte[16 * 1024];

            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }
    }

}
