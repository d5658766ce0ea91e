using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Tallalix.Foundation.Drawing
{
    public class ImageGenerator
    {
        #region Constructors
        /// <summary>
        ///   Initializes a new instance of the <see cref = "ImageGenerator" /> class.
        /// </summary>
        public ImageGenerator()
        {

        }
        #endregion Constructors

        #region Text
        /// <summary>
        /// Calculates the height and the width of the given text within the specified font
        /// </summary>
        /// <param name="text">the text that shoud be calculated</param>
        /// <param name="font">within which font</param>
        /// <param name="width">witdh of the text when rendered</param>
        /// <param name="height">height of the text when rendered</param>
        private void TextSize(string text, Font font, out int width, out int height)
        {
            // TextRenderer measures with GDI while DrawString below draws with GDI+ at a 5,5
            // offset, so the callers add that margin on each side.
            Size textsize = TextRenderer.MeasureText(text, font);
            width = textsize.Width;
            height = textsize.Height;
        }

        /// <summary>
        /// Generates a image with a specified text within the given parameters
        /// </summary>
        /// <param name="text">the text that should be rendered</param>
        /// <param name="font">the font witch whicht the text will be written</param>
        /// <param name="foreColor">the font color</param>
        /// <param name="backColor">the background color</param>
        /// <returns>the text ingame</returns>
        /// <example>Usually the text will looks like "username(url)"</example>
        public Image GenerateBitmapWithText(string text, Font font, Color foreColor, Color backColor)
        {
            int width;
            int height;
            TextSize(text, font, out width, out height);
            width += 10;
            height += 10;

            SolidBrush brush = new SolidBrush(foreColor);
            SolidBrush backBrush = new SolidBrush(backColor);
            Point point = new Point(5, 5);
      
            Bitmap bmp = new Bitmap(width, height);
            Graphics gfx = Graphics.FromImage(bmp);
            gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
            gfx.FillRectangle(backBrush, 0, 0, width, height);
            gfx.DrawString(text, font, brush, point);
            gfx.Dispose();
            brush.Dispose();
            backBrush.Dispose();

            return bmp;
        }

        /// <summary>
        /// Generates a image with a specified text within the given parameters
        /// </summary>
        /// <param name="text">the text that should be rendered</param>
        /// <param name="font">the font witch whicht the text will be written</param>
        /// <param name="foreColor">the font color</param>
        /// <param name="backColor">the background color</param>
		public Image GenerateBitmapWithText(string text, Font font, Color foreColor, Color backColor, int width, int height)
        {
            int textwidth;
            int textheight;
            TextSize(text, font, out textwidth, out textheight);
            textwidth += 10;
            textheight += 10;

            SolidBrush brush = new SolidBrush(foreColor);
            SolidBrush backBrush = new SolidBrush(backColor);
            Point point = new Point(5, 5);
      
            // Zero or a negative width or height falls back to the measured text size with its
            // margins; with width 0 and text measuring 80x20 the bitmap is 90 pixels wide.
            Bitmap bmp = new Bitmap((width > 0) ? width : textwidth, (height > 0) ? height : textheight);
            Graphics gfx = Graphics.FromImage(bmp);
            gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
            gfx.FillRectangle(backBrush, 0, 0, (width > 0) ? width : textwidth, (height > 0) ? height : textheight);
            gfx.DrawString(text, font, brush, point);
            gfx.Dispose();
            brush.Dispose();
            backBrush.Dispose();

            return bmp;
        }
        #endregion Text
        
        #region Bitmap Operations in Pixel

        /// <summary>
        /// Generates a new resolution while keeping the ratio of a image
        /// </summary>
        /// <param name="image">the uploaded image</param>
        /// <param name="width">the new wanted width of the image</param>
        /// <returns>image</returns>
        public Bitmap GenerateNewResolution(Bitmap image, int width)
        {
            return GenerateNewResolution(image, width, -1);
        }

        /// <summary>
        /// Generates a new resolution while keeping the ratio of a image
        /// </summary>
        /// <param name="image">the uploaded image</param>
        /// <param name="width">the new wanted width of the image</param>
        /// <param name="height">the new wanted height of the image</param>
        /// <returns>image</returns>
        public Bitmap GenerateNewResolution(Bitmap image, int width, int height)
        {
            if (image == null)
                throw new ArgumentNullException("image", "The parameter cannot be null!");

            Bitmap largeBMP = image;
            int newWidth = 0;
            int newHeight = 0;
            double ratio = 0;

            if (image.Width > width)
            {
                // The aspect ratio is only computed when the image is wider than the target; a
                // 2000x1000 image with width 500 gives ratio 2 and height 250.
                ratio = (double)image.Width / (double)image.Height;
                newWidth = width;
                // A height below 1 keeps the aspect ratio; any other height is used as given, so
                // the result can be distorted.
                newHeight = (height < 1 ? (int)Math.Round(width / ratio, 0) : height);
                Bitmap resizedBMP = new Bitmap(newWidth, newHeight);
                using (Graphics gfx = Graphics.FromImage(resizedBMP))
                {
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    using (ImageAttributes wrapMode = new ImageAttributes())
                    {
                        // TileFlipXY mirrors the edge pixels while sampling so the bicubic filter
                        // does not blend a dark border into the result.
                        wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                        gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        gfx.DrawImage(largeBMP, new Rectangle(0, 0, newWidth, newHeight), 0, 0, largeBMP.Width, largeBMP.Height, GraphicsUnit.Pixel, wrapMode);
                    }
                }
                // The input bitmap is always disposed, so callers must not use the passed image
                // afterwards.
                largeBMP.Dispose();
                largeBMP = resizedBMP;
            }
            else
            {
                // Images that are not wider than the target are copied at their own size, never
                // enlarged, and the height argument is ignored.
                width = image.Width;
                height = image.Height;
                Bitmap resizedBMP = new Bitmap(width, height);
                using (Graphics gfx = Graphics.FromImage(resizedBMP))
                {
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    using (ImageAttributes wrapMode = new ImageAttributes())
                    {
                        wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                        gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        gfx.DrawImage(largeBMP, new Rectangle(0, 0, width, height), 0, 0, largeBMP.Width, largeBMP.Height, GraphicsUnit.Pixel, wrapMode);
                    }
                }
                largeBMP.Dispose();
                largeBMP = resizedBMP;
            }

            return largeBMP;
        }
        
        /// <summary>
        /// Generates a Bitmap with 1024 pixelwidth while keeping the ratio
        /// </summary>
		/// <param name="uploadedImage">the image to work with</param>
        /// <returns>Bitmap</returns>
        public Bitmap Generate1024Pixel(Bitmap uploadedImage)
        {
            if (uploadedImage == null)
                throw new ArgumentNullException("uploadedImage");

            Bitmap largeBMP = uploadedImage;
            int newWidth = 0;
            int newHeight = 0;
            double ratio = 0;

            // Images 1024 pixels wide or less are returned as the same object, not a copy.
            if (uploadedImage.Width > 1024)
            {
                ratio = (double)uploadedImage.Width / (double)uploadedImage.Height;
                newWidth = 1024;
                // A 2048x1536 image gives ratio 1.333 and height 768.
                newHeight = (int)Math.Round(1024 / ratio, 0);
                Bitmap resizedBMP = new Bitmap(newWidth, newHeight);
                using (Graphics gfx = Graphics.FromImage(resizedBMP))
                {
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    using (ImageAttributes wrapMode = new ImageAttributes())
                    {
                        wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                        gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        gfx.DrawImage(largeBMP, new Rectangle(0, 0, newWidth, newHeight), 0, 0, largeBMP.Width, largeBMP.Height, GraphicsUnit.Pixel, wrapMode);
                    }
                }
                largeBMP.Dispose();
                largeBMP = resizedBMP;
            }

            return largeBMP;
        }

        /// <summary>
        /// Generates a Bitmap with 500 pixelwidth while keeping the ratio
        /// </summary>
		/// <param name="uploadedImage">the image to work with</param>
        /// <returns>Bitmap</returns>
        public Bitmap Generate500Pixel(Bitmap uploadedImage)
        {
            if (uploadedImage == null)
                throw new ArgumentNullException("uploadedImage");

            Bitmap largeBMP = uploadedImage;
            int newWidth = 0;
            int newHeight = 0;
            double ratio = 0;

            // Images 500 pixels wide or less are returned unchanged as the same object.
            if (uploadedImage.Width > 500)
            {
                ratio = (double)uploadedImage.Width / (double)uploadedImage.Height;
                newWidth = 500;
                newHeight = (int)Math.Round(500 / ratio, 0);
                Bitmap resizedBMP = new Bitmap(newWidth, newHeight);
                using (Graphics gfx = Graphics.FromImage(resizedBMP))
                {
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    using (ImageAttributes wrapMode = new ImageAttributes())
                    {
                        wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                        gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        gfx.DrawImage(largeBMP, new Rectangle(0, 0, newWidth, newHeight), 0, 0, largeBMP.Width, largeBMP.Height, GraphicsUnit.Pixel, wrapMode);
                    }
                }
                largeBMP.Dispose();
                largeBMP = resizedBMP;
            }

            return largeBMP;
        }

        /// <summary>
        /// Generates a Bitmap with 240 pixelwidth while keeping the ratio
        /// </summary>
		/// <param name="uploadedImage">the image to work with</param>
        /// <returns>Bitmap</returns>
        public Bitmap Generate240Pixel(Bitmap uploadedImage)
        {
            if (uploadedImage == null)
                throw new ArgumentNullException("uploadedImage");

            Bitmap largeBMP = uploadedImage;
            int newWidth = 0;
            int newHeight = 0;
            double ratio = 0;

            // Images 240 pixels wide or less are returned unchanged as the same object.
            if (uploadedImage.Width > 240)
            {
                ratio = (double)uploadedImage.Width / (double)uploadedImage.Height;
                newWidth = 240;
                newHeight = (int)Math.Round(240 / ratio, 0);
                Bitmap resizedBMP = new Bitmap(newWidth, newHeight);
                using (Graphics gfx = Graphics.FromImage(resizedBMP))
                {
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    using (ImageAttributes wrapMode = new ImageAttributes())
                    {
                        wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                        gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        gfx.DrawImage(largeBMP, new Rectangle(0, 0, newWidth, newHeight), 0, 0, largeBMP.Width, largeBMP.Height, GraphicsUnit.Pixel, wrapMode);
                    }
                }
                largeBMP.Dispose();
                largeBMP = resizedBMP;
            }

            return largeBMP;
        }

        /// <summary>
        /// Generates a Bitmap with 100 pixelwidth while keeping the ratio
        /// </summary>
		/// <param name="uploadedImage">the image to work with</param>
        /// <returns>Bitmap</returns>
        public Bitmap Generate100Pixel(Bitmap uploadedImage)
        {
            if (uploadedImage == null)
                throw new ArgumentNullException("uploadedImage");

            Bitmap largeBMP = uploadedImage;
            int newWidth = 0;
            int newHeight = 0;
            double ratio = 0;

            // The check is on width only, so a portrait image 100 pixels wide but 400 high is
            // returned unchanged.
            if (uploadedImage.Width > 100)
            {
                ratio = (double)uploadedImage.Width / (double)uploadedImage.Height;
                // Landscape images get width 100; portrait images get height 100 and width
                // 100*ratio, for example 200x400 gives 50x100.
                if (uploadedImage.Width > uploadedImage.Height)
                {
                    newWidth = 100;
                    newHeight = (int)Math.Round(100 / ratio, 0);
                }
                else
                {
                    newWidth = (int)Math.Round(100 * ratio, 0);
                    newHeight = 100;
                }
                Bitmap resizedBMP = new Bitmap(newWidth, newHeight);
                using (Graphics gfx = Graphics.FromImage(resizedBMP))
                {
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    using (ImageAttributes wrapMode = new ImageAttributes())
                    {
                        wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                        gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        gfx.DrawImage(largeBMP, new Rectangle(0, 0, newWidth, newHeight), 0, 0, largeBMP.Width, largeBMP.Height, GraphicsUnit.Pixel, wrapMode);
                    }
                }
                largeBMP.Dispose();
                largeBMP = resizedBMP;
            }

            return largeBMP;
        }

        /// <summary>
        /// Generates a Bitmap with 75x75 pixel length
        /// </summary>
		/// <param name="uploadedImage">the image to work with</param>
        /// <returns>Bitmap</returns>
        public Bitmap Generate75x75Pixel(Bitmap uploadedImage)
        {
            if (uploadedImage == null)
                throw new ArgumentNullException("uploadedImage");

            Bitmap largeBMP = uploadedImage;
            int newWidth = 0;
            int newHeight = 0;
            double ratio = 0;

            // An image larger than 75 pixels on either side is made square.
            if (uploadedImage.Width > 75 || uploadedImage.Height > 75)
            {
                ratio = (double)uploadedImage.Width / (double)uploadedImage.Height;
                // The shorter side is scaled to 75 so the square can be cut from the centre;
                // 300x150 gives 150x75.
                if (uploadedImage.Width > uploadedImage.Height)
                {
                    newWidth = (int)Math.Round(75 * ratio, 0);
                    newHeight = 75;
                }
                else
                {
                    newWidth = 75;
                    newHeight = (int)Math.Round(75 / ratio, 0);
                }
                Bitmap resizedBMP = new Bitmap(newWidth, newHeight);
                int dx = 0;
                int dy = 0;
                if (newWidth > newHeight)
                {
                    // Half the overhang is shifted left so the centre of the scaled image lands in
                    // the first 75 columns; for 150x75 the draw starts at x -37.
                    dx = (newWidth - newHeight) / 2;
                    dy = 0;
                    dx *= -1;

                }
                else
                {
                    dx = 0;
                    dy = (newHeight - newWidth) / 2;
                    dy *= -1;
                }

                using (Graphics gfx = Graphics.FromImage(resizedBMP))
                {
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    gfx.DrawImage(largeBMP, new Rectangle(dx, dy, newWidth, newHeight), new Rectangle(0, 0, largeBMP.Width, largeBMP.Height), GraphicsUnit.Pixel);
                }
                
                Bitmap lastbmp = new Bitmap(75,75);
                using(Graphics gfx2 = Graphics.FromImage(lastbmp))
                {
                    gfx2.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    gfx2.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    // Only the top-left 75x75 of the shifted image is copied, which is the centred
                    // square.
                    gfx2.DrawImage(resizedBMP, new Rectangle(0, 0, 75, 75), 0, 0, 75, 75, GraphicsUnit.Pixel);
                }
                // Both the intermediate and the input bitmap are disposed; the input must not be
                // used after this call.
                resizedBMP.Dispose();
                largeBMP.Dispose();
                largeBMP = lastbmp;

            }

            return largeBMP;
        }

        /// <summary>
        /// Generates a Bitmap with 4:3 ratio
        /// </summary>
		/// <param name="uploadedImage">the image to work with</param>
        /// <returns>Bitmap</returns>
        public Bitmap Generate4to3Format(Bitmap uploadedImage)
        {
            if (uploadedImage == null)
                throw new ArgumentNullException("uploadedImage");

            Bitmap largeBMP = uploadedImage;
            int newWidth = 0;
            int newHeight = 0;
            int overhang = 0;
            int overSide = 0;
            int overTopBottom = 0;
            // Rounding to 28 places matches the rounding of proof, so an exact 4:3 or 3:4 image
            // compares equal and is returned unchanged.
            decimal ratio = Math.Round((4m / 3m), 28);
            decimal proof = 0;
            bool actionNeeded = true;

            //is the width smaller than the height
            if (uploadedImage.Width < uploadedImage.Height)
            {
                //on witch side do we need some space
                proof = Math.Round(Convert.ToDecimal(uploadedImage.Height) / Convert.ToDecimal(uploadedImage.Width),28); //formatting on 28 digits this the last value witch a proof returns.
                // Only exact equality skips the work; any other ratio goes on to cropping.
                if (proof == ratio)
                {
                    //no formatting needed
                    actionNeeded = false;
                }

                if (actionNeeded)
                {
                    newWidth = uploadedImage.Width;
                    newHeight = Convert.ToInt32(Math.Round(Convert.ToDecimal(newWidth) * (4m / 3m), 0));
                    overhang = uploadedImage.Height - newHeight;
                    // An odd overhang of 5 gives 2.
                    overTopBottom = overhang / 2;
                    // An image shorter than 4/3 of its width keeps its height and is cut at the sides.
                    if (overhang < 0)
                    {
                        newHeight = uploadedImage.Height;
                        newWidth = Convert.ToInt32(Math.Round(Convert.ToDecimal(newHeight) * (3m / 4m), 0));
                        overSide = (uploadedImage.Width - newWidth) / 2;
                        overTopBottom = 0;
                    }
                }
            }
            else
            {
                //proof on which side it should be extended
                proof = Math.Round(Convert.ToDecimal(uploadedImage.Width) / Convert.ToDecimal(uploadedImage.Height),28); //formatting on 28 digits this the last value witch a proof returns.
                if (proof == ratio)
                {
                    //no formatting needed
                    actionNeeded = false;
                }

                if (actionNeeded)
                {
                    newHeight = uploadedImage.Height;
                    // Landscape images keep their height and take width height*4/3; 800x500 gives
                    // 667x500 and an overhang of 133.
                    newWidth = Convert.ToInt32(Math.Round(Convert.ToDecimal(newHeight) * (4m / 3m), 0));
                    overhang = uploadedImage.Width - newWidth;
                    overSide = overhang / 2;
                    // An image narrower than 4:3, a square too, keeps its width and is cut at top
                    // and bottom.
                    if (overhang < 0)
                    {
                        newWidth = uploadedImage.Width;
                        newHeight = Convert.ToInt32(Math.Round(Convert.ToDecimal(newWidth) * (3m / 4m), 0));
                        overTopBottom = (uploadedImage.Height - newHeight) / 2;
                        overSide = 0;
                    }
                }
            }
            if (actionNeeded)
            {
                Bitmap resizedBMP = new Bitmap(newWidth, newHeight);
               
                using(Graphics gfx = Graphics.FromImage(resizedBMP))
                {
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    // The source rectangle starts at the crop offsets and has the size of the
                    // target, so the overhang is cut from the sides or from top and bottom.
                    gfx.DrawImage(largeBMP, new Rectangle(0, 0, newWidth, newHeight), overSide, overTopBottom, newWidth, newHeight, GraphicsUnit.Pixel);
                }
                // The input bitmap is disposed when it was cropped; for an exact 4:3 image the
                // same object is returned.
                largeBMP.Dispose();
                largeBMP = resizedBMP;
            }

            return largeBMP;
        }
        #endregion Bitmap Operations
    }
}
