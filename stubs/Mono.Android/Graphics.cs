// Stand-in for Xamarin's Android.Graphics Bitmap and BitmapFactory: decoding, scaling and JPEG encoding
// are handed to SkiaSharp.
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        private readonly SKBitmap skBitmap;

        internal Bitmap(SKBitmap skBitmap)
        {
            this.skBitmap = skBitmap;
        }

        public int Width => skBitmap.Width;

        public int Height => skBitmap.Height;

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var sampling = filter ? new SKSamplingOptions(SKFilterMode.Linear) : new SKSamplingOptions(SKFilterMode.Nearest);
            return new Bitmap(src.skBitmap.Resize(new SKImageInfo(dstWidth, dstHeight), sampling));
        }

        public void Recycle()
        {
            skBitmap.Dispose();
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var data = skBitmap.Encode(format.skFormat, quality))
            {
                data.SaveTo(stream);
                return true;
            }
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            internal readonly SKEncodedImageFormat skFormat;

            private CompressFormat(SKEncodedImageFormat skFormat)
            {
                this.skFormat = skFormat;
            }

            public static CompressFormat Jpeg { get; } = new CompressFormat(SKEncodedImageFormat.Jpeg);
        }
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// Null when the file is not an image.
        /// </summary>
        public static Bitmap DecodeFile(string pathName)
        {
            var skBitmap = SKBitmap.Decode(pathName);
            return skBitmap == null ? null : new Bitmap(skBitmap);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var skBitmap = SKBitmap.Decode(new SKMemoryStream(new System.ReadOnlySpan<byte>(data, offset, length).ToArray()));
            return skBitmap == null ? null : new Bitmap(skBitmap);
        }
    }
}
