/*
 * Checks ImageGenerator's text rendering, resizing and 4:3 cropping by measuring result sizes and
 * sampling pixels. Filled supplies uniformly green bitmaps of a given size as input, AssertSize
 * compares a result's size with the expected width and height, and one generator instance serves
 * all calls in a test.
 */
using System.Drawing;
using Tallalix.Foundation.Drawing;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    public class DrawingTests
    {
        private readonly ImageGenerator _generator = new ImageGenerator();

        private static Bitmap Filled(int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics gfx = Graphics.FromImage(bmp))
                gfx.Clear(Color.Green);
            return bmp;
        }

        private static void AssertSize(int width, int height, Image image)
        {
            Assert.Equal(new Size(width, height), image.Size);
        }

        [Fact]
        public void DrawsTextOnItsBackground()
        {
            using (Font font = new Font(FontFamily.GenericSansSerif, 20))
            {
                // Without a size the bitmap is measured to fit the text; pixel (1,1) must be the
                // white background, and any pixel with red below 128 shows that black text was
                // drawn.
                Bitmap text = (Bitmap)_generator.GenerateBitmapWithText("Tallalix", font, Color.Black, Color.White);
                Assert.True(text.Width > 40 && text.Height > 10);
                Assert.Equal(Color.White.ToArgb(), text.GetPixel(1, 1).ToArgb());
                bool hasInk = false;
                for (int x = 0; x < text.Width && !hasInk; x++)
                    for (int y = 0; y < text.Height && !hasInk; y++)
                        hasInk = text.GetPixel(x, y).R < 128;
                Assert.True(hasInk);

                AssertSize(300, 60, _generator.GenerateBitmapWithText("Tallalix", font, Color.Black, Color.White, 300, 60));
                // An explicit 300 × 60 is used as given, while a width of 0 and a height of −1
                // fall back to the measured size.
                Assert.Equal(text.Size, _generator.GenerateBitmapWithText("Tallalix", font, Color.Black, Color.White, 0, -1).Size);
            }
        }

        [Fact]
        public void ResizesLandscapeAndPortraitImages()
        {
            // One target keeps the aspect ratio: 2000 × 1000 at width 500 gives 500 × 250. Two
            // targets set both sides, but an image already smaller than them, 300 × 200, is not
            // enlarged.
            AssertSize(500, 250, _generator.GenerateNewResolution(Filled(2000, 1000), 500));
            AssertSize(500, 100, _generator.GenerateNewResolution(Filled(2000, 1000), 500, 100));
            AssertSize(300, 200, _generator.GenerateNewResolution(Filled(300, 200), 500, 100));
            AssertSize(1024, 768, _generator.Generate1024Pixel(Filled(2048, 1536)));
            // Generate500Pixel sets the width even for a portrait image, 1000 × 2000 → 500 × 1000,
            // while Generate100Pixel bounds the longer side, 200 × 400 → 50 × 100.
            AssertSize(500, 1000, _generator.Generate500Pixel(Filled(1000, 2000)));
            AssertSize(240, 180, _generator.Generate240Pixel(Filled(800, 600)));
            AssertSize(100, 50, _generator.Generate100Pixel(Filled(300, 150)));
            AssertSize(50, 100, _generator.Generate100Pixel(Filled(200, 400)));
            AssertSize(75, 75, _generator.Generate75x75Pixel(Filled(300, 150)));
            AssertSize(75, 75, _generator.Generate75x75Pixel(Filled(150, 300)));

            Bitmap small = Filled(200, 100);
            // An image no larger than the target comes back as the same instance, not a copy; the
            // 75 × 75 square is produced even from a source only 60 pixels wide.
            Assert.Same(small, _generator.Generate1024Pixel(small));
            AssertSize(75, 75, _generator.Generate75x75Pixel(Filled(60, 300)));
            Assert.Throws<System.ArgumentNullException>(() => _generator.Generate500Pixel(null));
        }

        [Fact]
        public void CropsToFourToThree()
        {
            Bitmap exact = Filled(400, 300);
            // Already 4:3, so the same instance comes back.
            Assert.Same(exact, _generator.Generate4to3Format(exact));

            // A landscape image with red and blue side bands as wide as the overhang.
            Bitmap wide = Filled(800, 500);
            using (Graphics gfx = Graphics.FromImage(wide))
            {
                gfx.FillRectangle(Brushes.Red, 0, 0, 66, 500);
                gfx.FillRectangle(Brushes.Blue, 733, 0, 67, 500);
            }
            // 500 × 4 / 3 = 666.67 becomes 667, leaving 133 pixels over, 66 on the left and 67 on
            // the right; green near both new edges and at the bottom shows the crop is centred and
            // drops both bands.
            Bitmap cropped = _generator.Generate4to3Format(wide);
            AssertSize(667, 500, cropped);
            foreach (Point p in new[] { new Point(5, 250), new Point(660, 250), new Point(333, 495) })
                Assert.Equal(Color.Green.ToArgb(), cropped.GetPixel(p.X, p.Y).ToArgb());

            // Taller-than-wide images are cut to 3:4 instead: 300 × 500 → 300 × 400, and 300 × 350
            // → 350 × 3 / 4 = 262.5 → 262 wide; a square becomes landscape, 500 × 375.
            AssertSize(300, 400, _generator.Generate4to3Format(Filled(300, 500)));
            AssertSize(500, 375, _generator.Generate4to3Format(Filled(500, 500)));
            AssertSize(262, 350, _generator.Generate4to3Format(Filled(300, 350)));
        }
    }
}
