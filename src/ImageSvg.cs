/*
 * Renders SVG markup to raster images with Svg.Skia and SkiaSharp, then writes them to disk or
 * hands them to WPF. Encode does the core work: it rewrites eight-digit hex colours through
 * SvgColorNormalizer, sizes a bitmap from ConvParam or the drawing's cull rectangle, draws the
 * picture scaled into it and encodes the bytes. TextConvert and the first ToBitmapSource overload
 * build on Encode, and TextConvert sends ICO to SaveAsIco and BMP or GIF to SaveWith. The public
 * conversion methods report failure as null or false instead of throwing, while SaveAsIco and
 * SaveWith let exceptions through.
 */
using SkiaSharp;
using Svg.Skia;
using System.Text;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Xml.Linq;
using System.IO;
using System;

namespace SvgConvert;

public static class ImageSvg
{
    /// <summary>
    /// UNKNOWN gives the ".xxx" extension, and TextConvert returns false for it.
    /// </summary>
    public enum Format
    {
        PNG,
        WEBP,
        JPG,
        ICO,
        BMP,
        GIF,
        UNKNOWN
    }

    public class ConvParam
    {
        public Format imgType;

        public string Extension =>
            imgType switch
            {
                Format.PNG => ".png",
                Format.WEBP => ".webp",
                Format.JPG => ".jpg",
                Format.ICO => ".ico",
                Format.BMP => ".bmp",
                Format.GIF => ".gif",
                _ => ".xxx"
            };

        /// <summary>
        /// A width or height of zero or less tells Encode to take both from the SVG's own cull
        /// rectangle.
        /// </summary>
        public int width = -1;
        public int height = -1;
        /// <summary>
        /// When true, Encode shrinks the requested box so that it keeps the SVG's proportions.
        /// </summary>
        public bool aspect = true;
        public int quality = 100;
    }

    /// <summary>
    /// Returns true when the root element has a width, height or viewBox attribute, and false when
    /// the XML cannot be parsed. The stream is read by the call.
    /// </summary>
    public static bool SizeValidity(Stream svgStream)
    {
        try
        {
            XDocument doc = XDocument.Load(svgStream);
            if (doc == null) return false;

            XElement root = doc.Root;
            if (root == null) return false;

            bool w = root.Attribute("width") != null;
            bool h = root.Attribute("height") != null;
            bool vb = root.Attribute("viewBox") != null;

            return w || h || vb;
        }
        catch
        {
            return false;
        }
    }

    // ============================================================
    // メイン変換
    // ============================================================
    public static SKData Encode(string svgText, ConvParam param)
    {
        try
        {
            // The same pattern that SvgColorNormalizer replaces is checked first, so the text is
            // rewritten only when such a colour appears.
            if (System.Text.RegularExpressions.Regex.IsMatch(svgText, @"#[0-9A-Fa-f]{8}\b"))
            {
                svgText = SvgColorNormalizer.NormalizeColors(svgText);
            }

            using var ms = new MemoryStream(Encoding.UTF8.GetBytes(svgText));
            using var svg = new SKSvg();
            svg.Load(ms);

            // If either dimension is unset, both are replaced with the cull size, truncated to
            // whole pixels. The new values are written back into the caller's param.
            if (param.width <= 0 || param.height <= 0)
            {
                param.width = (int)svg.Model.CullRect.Width;
                param.height = (int)svg.Model.CullRect.Height;
            }
            else if (param.aspect && param.width > 0 && param.height > 0)
            {
                // Fits the drawing inside the requested box. For example, a 200×100 drawing in a
                // 300×300 request gives s = min(1.5, 3) = 1.5 and an output of 300×150.
                float ow = svg.Model.CullRect.Width;
                float oh = svg.Model.CullRect.Height;
                float s = Math.Min(param.width / ow, param.height / oh);
                param.width = (int)(ow * s);
                param.height = (int)(oh * s);
            }

            using var bmp = new SKBitmap(param.width, param.height);
            using var canvas = new SKCanvas(bmp);

            canvas.Clear(SKColors.Transparent);

            // Maps the cull rectangle onto the bitmap. With aspect off the two factors can differ,
            // and the drawing is stretched.
            float scaleX = param.width / svg.Model.CullRect.Width;
            float scaleY = param.height / svg.Model.CullRect.Height;

            canvas.Scale(scaleX, scaleY);
            canvas.DrawPicture(svg.Picture);
            canvas.Flush();

            using var image = SKImage.FromBitmap(bmp);
            if (image == null) return null;

            // ICO, BMP and GIF are encoded as PNG here. TextConvert decodes that PNG again to
            // write the final format.
            var fmt = param.imgType == Format.PNG ? SKEncodedImageFormat.Png :
                      param.imgType == Format.JPG ? SKEncodedImageFormat.Jpeg :
                      param.imgType == Format.WEBP ? SKEncodedImageFormat.Webp :
                      SKEncodedImageFormat.Png;

            return image.Encode(fmt, param.quality);
        }
        catch
        {
            return null;
        }
    }

    public static bool TextConvert(string svgText, string imgPath, ConvParam param)
    {
        try
        {
            using var data = Encode(svgText, param);
            if (data == null) return false;

            switch (param.imgType)
            {
                case Format.PNG:
                case Format.WEBP:
                case Format.JPG:
                    // File.Create overwrites any existing file at imgPath.
                    using (var fs = File.Create(imgPath))
                        data.SaveTo(fs);
                    break;

                case Format.ICO:
                    // The PNG from Encode is decoded, and SaveAsIco re-encodes it as PNG at
                    // quality 100 inside the icon.
                    using (SKBitmap? bmp = SKBitmap.Decode(data))
                    {
                        SaveAsIco(bmp, imgPath);
                    }
                    break;

                case Format.BMP:
                case Format.GIF:
                    using (var bmp = SKBitmap.Decode(data))
                    {
                        // The decoded pixels, which SkiaSharp premultiplies, and their row stride
                        // are passed to WPF as Pbgra32 at 96 dpi.
                        var span = bmp.GetPixelSpan();
                        var wpf = BitmapSource.Create(
                            bmp.Width, bmp.Height, 96, 96,
                            PixelFormats.Pbgra32, null,
                            span.ToArray(), bmp.RowBytes);

                        if (param.imgType == Format.GIF)
                            SaveWith(wpf, imgPath, new GifBitmapEncoder());
                        if (param.imgType == Format.BMP)
                            SaveWith(wpf, imgPath, new BmpBitmapEncoder());
                    }
                    break;

                default:
                    return false;
            }

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Writes a single-image ICO that wraps PNG data. The six-byte header holds reserved 0, type 1
    /// for an icon and an image count of 1.
    /// </summary>
    public static void SaveAsIco(SKBitmap bitmap, string path)
    {
        using var pngData = bitmap.Encode(SKEncodedImageFormat.Png, 100);
        byte[] pngBytes = pngData.ToArray();

        using var fs = new FileStream(path, FileMode.Create, FileAccess.Write);
        fs.WriteByte(0x00); fs.WriteByte(0x00);
        fs.WriteByte(0x01); fs.WriteByte(0x00);
        fs.WriteByte(0x01); fs.WriteByte(0x00);

        // The one-byte ICO size field uses 0 for 256 pixels. Any size of 256 or more is stored as
        // 0 here, so both 256 and 300 become 0.
        byte w = (byte)(bitmap.Width >= 256 ? 0 : bitmap.Width);
        byte h = (byte)(bitmap.Height >= 256 ? 0 : bitmap.Height);

        fs.WriteByte(w);
        fs.WriteByte(h);
        // Palette colour count 0 and reserved 0.
        fs.WriteByte(0);
        fs.WriteByte(0);

        // Planes 1, 32 bits per pixel and the PNG length follow. The offset 22 is the 6-byte
        // header plus one 16-byte directory entry, which places the PNG right after them.
        fs.Write(BitConverter.GetBytes((ushort)1));
        fs.Write(BitConverter.GetBytes((ushort)32));
        fs.Write(BitConverter.GetBytes(pngBytes.Length));
        fs.Write(BitConverter.GetBytes(22));

        fs.Write(pngBytes);
    }

    /// <summary>
    /// Goes through Encode, so param receives the final pixel size.
    /// </summary>
    public static BitmapSource? ToBitmapSource(string svgFile, ConvParam param)
    {
        try
        {
            var svgText = File.ReadAllText(svgFile);
            using var data = Encode(svgText, param);
            if (data == null) return null;

            using var bmp = SKBitmap.Decode(data);
            var span = bmp.GetPixelSpan();

            return BitmapSource.Create(
                bmp.Width, bmp.Height, 96, 96,
                PixelFormats.Pbgra32, null,
                span.ToArray(), bmp.RowBytes);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Decodes any raster file that SkiaSharp can read, with no SVG step.
    /// </summary>
    public static BitmapSource? ToBitmapSource(string file)
    {
        try
        {
            using var bmp = SKBitmap.Decode(File.ReadAllBytes(file));
            var span = bmp.GetPixelSpan();
            return BitmapSource.Create(
                bmp.Width, bmp.Height, 96, 96,
                PixelFormats.Pbgra32, null,
                span.ToArray(), bmp.RowBytes);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Writes the source as a single frame. FileMode.Create truncates an existing file.
    /// </summary>
    internal static void SaveWith(BitmapSource source, string path, BitmapEncoder encoder)
    {
        encoder.Frames.Add(BitmapFrame.Create(source));
        using var fs = new FileStream(path, FileMode.Create);
        encoder.Save(fs);
    }
}
