// Stand-in for the vendor's LiveWire SDK: the OSD layer of one OSD component, also its IOsdControlRemote.
// Texts, images (bitmaps, and targa images read with Pfim) and bitmaps are loaded into a buffer; an update
// shows the buffer (at the pan-scan offset) and a flush or reset empties it. What is shown is drawn over the
// preview and the grabbed stills while a branch of the component runs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using LiveWireLib;
using Pfim;

namespace LivewireCSharpShell
{
    internal class Osd : IOsdControlRemote
    {
        private class Item
        {
            public string What;
            public Action<Graphics> Draw;
        }

        private readonly Action<string> log;
        private readonly string name;
        private List<Item> loaded = new List<Item>();
        private List<Item> shown = new List<Item>();
        private Point offset;

        public Osd(string name, Action<string> log)
        {
            this.name = name;
            this.log = log;
        }

        /// <summary>
        /// Loads a text; mode 1 is bold, 2 italic; colours are 0x00BBGGRR, alphas 0 to 255.
        /// </summary>
        public void LoadText(string text, int x, int y, string font, int size, int mode, int color, int alpha, int backColor, int backAlpha)
        {
            var style = ((mode & 1) != 0 ? FontStyle.Bold : 0) | ((mode & 2) != 0 ? FontStyle.Italic : 0);
            Load("text \"" + text + "\" at " + x + "," + y, g =>
            {
                using (var f = new Font(font, size, style, GraphicsUnit.Pixel))
                using (var back = new SolidBrush(Color.FromArgb(backAlpha, ColorOf(backColor))))
                using (var fore = new SolidBrush(Color.FromArgb(alpha, ColorOf(color))))
                {
                    g.FillRectangle(back, new RectangleF(new PointF(x, y), g.MeasureString(text, f)));
                    g.DrawString(text, f, fore, x, y);
                }
            });
        }

        /// <summary>
        /// Loads an image file: a bitmap, or a true-colour targa image.
        /// </summary>
        public void LoadImage(string file, int x, int y, int alpha)
        {
            var image = string.Equals(Path.GetExtension(file), ".tga", StringComparison.OrdinalIgnoreCase) ? ReadTarga(file) : new Bitmap(file);
            var attributes = new ImageAttributes();
            attributes.SetColorMatrix(new ColorMatrix { Matrix33 = alpha / 255f });
            Load("image " + file + " at " + x + "," + y, g =>
                g.DrawImage(image, new Rectangle(x, y, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes));
        }

        public void DrawRgbA(int width, int height, Array data, int x, int y)
        {
            var bytes = (byte[])data;
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            for (int row = 0; row < height; row++)
            {
                for (int column = 0; column < width; column++)
                {
                    int i = ((height - 1 - row) * width + column) * 4;
                    bitmap.SetPixel(column, row, Color.FromArgb(bytes[i + 3], bytes[i + 2], bytes[i + 1], bytes[i]));
                }
            }
            Load("bitmap " + width + "x" + height + " at " + x + "," + y, g => g.DrawImage(bitmap, x, y, width, height));
        }

        /// <summary>
        /// Empties the buffer.
        /// </summary>
        public void Flush()
        {
            lock (this) loaded = new List<Item>();
            log(name + ": flushed");
        }

        public void Reset()
        {
            Flush();
        }

        /// <summary>
        /// Shows the buffer at the offset given.
        /// </summary>
        public void Update(int x, int y)
        {
            lock (this) offset = new Point(x, y);
            Update();
        }

        public void Update()
        {
            lock (this) shown = new List<Item>(loaded);
            log(name + ": shows " + shown.Count + " item(s) at " + offset.X + "," + offset.Y);
        }

        /// <summary>
        /// Moves what is shown.
        /// </summary>
        public void Panscan(int x, int y)
        {
            lock (this) offset = new Point(x, y);
            log(name + ": pan-scan " + x + "," + y);
        }

        /// <summary>
        /// What is shown, one line an item.
        /// </summary>
        public IEnumerable<string> Shown
        {
            get { lock (this) return shown.ConvertAll(item => item.What); }
        }

        /// <summary>
        /// Draws what is shown.
        /// </summary>
        public void Draw(Graphics g)
        {
            lock (this)
            {
                g.TranslateTransform(offset.X, offset.Y);
                foreach (var item in shown) item.Draw(g);
                g.TranslateTransform(-offset.X, -offset.Y);
            }
        }

        private void Load(string what, Action<Graphics> draw)
        {
            lock (this) loaded.Add(new Item { What = what, Draw = draw });
            log(name + ": loaded " + what);
        }

        /// <summary>
        /// Reads a true-colour targa image (uncompressed or run-length coded, either row order: Pfim gives the rows from the
        /// top), which GDI+ cannot read.
        /// </summary>
        private static Bitmap ReadTarga(string file)
        {
            var targa = Targa.Create(File.ReadAllBytes(file), new PfimConfig());
            if (targa.Format != Pfim.ImageFormat.Rgb24 && targa.Format != Pfim.ImageFormat.Rgba32)
                throw new ArgumentException("not a true-colour targa image: " + file);
            int size = targa.BitsPerPixel / 8;
            var data = targa.Data;
            var image = new Bitmap(targa.Width, targa.Height, PixelFormat.Format32bppArgb);
            for (int row = 0; row < targa.Height; row++)
            {
                for (int column = 0; column < targa.Width; column++)
                {
                    int i = row * targa.Stride + column * size;
                    image.SetPixel(column, row, Color.FromArgb(size == 4 ? data[i + 3] : 255, data[i + 2], data[i + 1], data[i]));
                }
            }
            return image;
        }

        private static Color ColorOf(int bgr)
        {
            return Color.FromArgb(bgr & 0xFF, (bgr >> 8) & 0xFF, (bgr >> 16) & 0xFF);
        }
    }
}
