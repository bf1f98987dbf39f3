/*
 * Checks that ImageSvg.Encode renders small SVG documents at the right size and in the right
 * format, that SvgColorNormalizer keeps the alpha of eight-digit colours in any culture, that
 * SizeValidity requires a size on the root, and that SaveAsIco writes a one-image icon. Each test
 * builds its SVG from one template and decodes the result with SkiaSharp to check it.
 */
using System.Globalization;
using System.IO;
using System.Text;
using SkiaSharp;
using Xunit;

namespace SvgConvert.Tests
{
    // TextConvert names WPF types, which the JIT cannot load on Linux, so these tests go through
    // the calls that TextConvert is made of: Encode, then SaveAsIco for icons.
    public class ImageSvgTests
    {
        /// <summary>
        /// The {0} placeholder takes the fill, so the tests vary only the colour of a rectangle
        /// that covers the whole 200 by 100 canvas.
        /// </summary>
        private const string Svg200x100 =
            "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"200\" height=\"100\">" +
            "<rect width=\"200\" height=\"100\" fill=\"{0}\"/></svg>";

        private static string Svg(string fill = "#0000FF") => string.Format(Svg200x100, fill);

        [Fact]
        public void Encode_Sizes()
        {
            // With no width or height given, Encode renders at the SVG's own size and writes that
            // size back into the ConvParam, as the second assert shows.
            var own = new ImageSvg.ConvParam { imgType = ImageSvg.Format.PNG };
            using (var bmp = SKBitmap.Decode(ImageSvg.Encode(Svg(), own)))
            {
                Assert.Equal((200, 100), (bmp.Width, bmp.Height));
                Assert.Equal((200, 100), (own.width, own.height));
            }

            // Fitting 200x100 into 300x300 with the aspect kept scales by the smaller ratio,
            // min(1.5, 3) = 1.5, giving 300x150.
            var fit = new ImageSvg.ConvParam { imgType = ImageSvg.Format.PNG, width = 300, height = 300 };
            using (var bmp = SKBitmap.Decode(ImageSvg.Encode(Svg(), fit)))
            {
                Assert.Equal((300, 150), (bmp.Width, bmp.Height));
            }

            // With aspect false each side is scaled on its own, so the result fills the requested
            // box exactly.
            var stretch = new ImageSvg.ConvParam { imgType = ImageSvg.Format.PNG, width = 300, height = 300, aspect = false };
            using (var bmp = SKBitmap.Decode(ImageSvg.Encode(Svg(), stretch)))
            {
                Assert.Equal((300, 300), (bmp.Width, bmp.Height));
            }
        }

        [Fact]
        public void Encode_Formats()
        {
            byte[] Bytes(ImageSvg.Format f) => ImageSvg.Encode(Svg(), new ImageSvg.ConvParam { imgType = f }).ToArray();
            byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

            Assert.Equal(png, Bytes(ImageSvg.Format.PNG)[..8]);
            Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, Bytes(ImageSvg.Format.JPG)[..3]);
            byte[] webp = Bytes(ImageSvg.Format.WEBP);
            Assert.Equal("RIFF", Encoding.ASCII.GetString(webp, 0, 4));
            Assert.Equal("WEBP", Encoding.ASCII.GetString(webp, 8, 4));
            // These three formats start with the same eight bytes as PNG, so Encode hands them
            // back as PNG data; an ICO file is only written later, by SaveAsIco.
            foreach (var f in new[] { ImageSvg.Format.ICO, ImageSvg.Format.BMP, ImageSvg.Format.GIF })
            {
                Assert.Equal(png, Bytes(f)[..8]);
            }
        }

        [Fact]
        public void EightDigitColours_KeepTheirAlpha()
        {
            // Alpha 0x80 is 128, and 128/255 = 0.50196 rounds to 0.502; a full alpha of FF drops
            // to the six-digit form.
            Assert.Equal("rgba(255,0,0,0.502)", SvgColorNormalizer.NormalizeColors("#FF000080"));
            Assert.Equal("#00FF00", SvgColorNormalizer.NormalizeColors("#00FF00FF"));
            var culture = CultureInfo.CurrentCulture;
            // A culture with a decimal comma checks that the alpha is still written with a point,
            // and the finally block restores the culture for other tests.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("rgba(255,0,0,0.502)", SvgColorNormalizer.NormalizeColors("#FF000080"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            using var bmp = SKBitmap.Decode(ImageSvg.Encode(Svg("#FF000080"), new ImageSvg.ConvParam()));
            // The centre of the rectangle; red is checked against a bound rather than for
            // equality.
            SKColor pixel = bmp.GetPixel(100, 50);
            Assert.Equal(0x80, pixel.Alpha);
            Assert.True(pixel.Red > 0xF0 && pixel.Green == 0 && pixel.Blue == 0, pixel.ToString());
        }

        [Fact]
        public void Encode_NotSvg_ReturnsNull()
        {
            // Text that is not SVG gives null rather than an exception.
            Assert.Null(ImageSvg.Encode("not an svg", new ImageSvg.ConvParam()));
        }

        [Fact]
        public void SizeValidity_NeedsASizeOnTheRoot()
        {
            // True when the root element carries a width, height or viewBox; a size only on a
            // child, or text that is not XML, gives false.
            bool Valid(string text) => ImageSvg.SizeValidity(new MemoryStream(Encoding.UTF8.GetBytes(text)));

            Assert.True(Valid("<svg width=\"10\"/>"));
            Assert.True(Valid("<svg height=\"10\"/>"));
            Assert.True(Valid("<svg viewBox=\"0 0 10 10\"/>"));
            Assert.False(Valid("<svg><rect width=\"10\" height=\"10\"/></svg>"));
            Assert.False(Valid("not xml"));
        }

        [Fact]
        public void SaveAsIco_WritesOneImageIcon()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ico");
            try
            {
                string wide = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"256\" height=\"16\"/>";
                using (var data = ImageSvg.Encode(wide, new ImageSvg.ConvParam { imgType = ImageSvg.Format.ICO }))
                using (var bmp = SKBitmap.Decode(data))
                {
                    ImageSvg.SaveAsIco(bmp, path);
                }
                byte[] ico = File.ReadAllBytes(path);

                Assert.Equal(new byte[] { 0, 0, 1, 0, 1, 0 }, ico[..6]);
                Assert.Equal(new byte[] { 0, 16 }, ico[6..8]);
                Assert.Equal(1, BitConverter.ToUInt16(ico, 10));
                Assert.Equal(32, BitConverter.ToUInt16(ico, 12));
                // The size and offset fields must agree with the file: the image bytes start at 22
                // and run to its end, and decoding them alone gives back the 256 by 16 image.
                Assert.Equal(ico.Length - 22, BitConverter.ToInt32(ico, 14));
                Assert.Equal(22, BitConverter.ToInt32(ico, 18));
                using var image = SKBitmap.Decode(ico[22..]);
                Assert.Equal((256, 16), (image.Width, image.Height));
            }
            finally
            {
                // Deleted in finally so that a failed assert leaves no file in the temp folder.
                File.Delete(path);
            }
        }
    }
}
