/*
 * Renders the device-control overlay into bitmaps and pushes them to the capture card's HD1
 * on-screen display. One shared instance holds the capture card, the current menu bitmap and one
 * bitmap per status tile. UpdateOverlay takes a lock, redraws whichever of menu and status it is
 * given, and loads every held bitmap onto the card between a reset and an update call. The menu is
 * anchored top-right of a 720x480 frame, and status tiles are laid out from the bottom-left
 * upward.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace C_Sharp_Application
{
    public class DeviceControlOverlayManager
    {
        /// <summary>
        /// Single shared instance, created by GetInstance.
        /// </summary>
        private static DeviceControlOverlayManager deviceControlOverlayManager;
        /// <summary>
        /// Latest rendered menu; each DrawMenu call disposes and replaces it, and it is kept when
        /// UpdateOverlay gets a null menu.
        /// </summary>
        private Bitmap menuBitmap;
        /// <summary>
        /// One bitmap per status tile, in the order of the last status list drawn.
        /// </summary>
        private List<Bitmap> statusBitmapList;
        /// <summary>
        /// Lock target that keeps a redraw and the card upload in UpdateOverlay from interleaving
        /// across threads.
        /// </summary>
        private object synchronizeObject;

        private CaptureCardImplementation captureCard;

        private DeviceControlOverlayManager( CaptureCardImplementation captureCard)
        {
            menuBitmap = null;
            statusBitmapList = new List<Bitmap>();
            synchronizeObject = new object();

            this.captureCard = captureCard;
        }

        /// <summary>
        /// Releases the GDI+ bitmaps still held; the capture card is not touched here.
        /// </summary>
        ~DeviceControlOverlayManager()
        {
            if(menuBitmap != null)
                menuBitmap.Dispose();

            for (int c = 0; c < statusBitmapList.Count; c++)
            {
                if(statusBitmapList[c] != null)
                    statusBitmapList[c].Dispose();
            }
        }

        /// <summary>
        /// Draws onto a fixed 400x600 scratch bitmap while measuring the content, then copies only
        /// the used top-left area into menuBitmap. Items start at y=45, below the 35 px title bar,
        /// and padding is added once all items are drawn.
        /// </summary>
        private void DrawMenu(DeviceControlOverlayMenu overlayMenu)
        {
            string title = "Device Control Menu";

            Bitmap menuGraphicsBitmap = new Bitmap(400, 600, PixelFormat.Format32bppArgb);
            Graphics menuGraphics = Graphics.FromImage(menuGraphicsBitmap);
            menuGraphics.Clear(Color.FromArgb(128, 0, 0, 0));

            Rectangle menuSize = new Rectangle(0, 0, 0, 0);
            Font overlayMenuFont = new Font("Arial", 30, FontStyle.Bold);
            SolidBrush enabledBrush = new SolidBrush(Color.FromArgb(241, 117, 29));
            SolidBrush disabledBrush = new SolidBrush(Color.FromArgb(200, 200, 200));

            SolidBrush brush;
            int contentPositionX = 10;
            int contentPositionY = 45;

            for (int c = 0; c < overlayMenu.MenuItems.Count; c++)
            {
                if (overlayMenu.MenuItems[c].Enabled)
                    brush = enabledBrush;
                else
                    brush = disabledBrush;

                SizeF contentSize = menuGraphics.MeasureString(overlayMenu.MenuItems[c].Text, overlayMenuFont);

                // Width tracks the widest label and height the sum of all label heights; labels of
                // 200x46 and 250x46 give 250 by 92.
                if (contentSize.Width > menuSize.Width)
                    menuSize.Width = (int)contentSize.Width;
                menuSize.Height += (int)contentSize.Height;

                menuGraphics.DrawString(overlayMenu.MenuItems[c].Text, overlayMenuFont, brush, new Point(contentPositionX, contentPositionY));

                if (overlayMenu.MenuItems[c].HasSubMenu)
                {
                    // Submenu marker: a 10x10 dot 10 px right of the label, centred on its line.
                    menuGraphics.FillEllipse(brush, contentPositionX + contentSize.Width + 10, contentPositionY + contentSize.Height / 2 - 5, 10, 10);
                }

                contentPositionY += (int)contentSize.Height;
            }

            overlayMenuFont.Dispose();
            enabledBrush.Dispose();
            disabledBrush.Dispose();

            // 40 px covers the 10 px left margin plus the marker gap and dot; 35 px is the title
            // bar. Continuing the example: 290 by 127, then 137 after the extra 10 below.
            menuSize.Width += 40;
            menuSize.Height += 35;

            Rectangle titleSize = new Rectangle(0, 0, menuSize.Width, 35);
            LinearGradientBrush gradientBrush = new LinearGradientBrush(titleSize, Color.FromArgb(115, 115, 115), Color.FromArgb(0, 0, 0), LinearGradientMode.Vertical);
            menuGraphics.FillRectangle(gradientBrush, titleSize);
            gradientBrush.Dispose();

            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;

            using (Font font = new Font("Times New Roman", 20, FontStyle.Bold))
                menuGraphics.DrawString(title, font, Brushes.White, titleSize, stringFormat);

            stringFormat.Dispose();

            menuSize.Height += 10;

            // TotalPages is treated as the last zero-based page index, so the footer appears only
            // with two or more pages and TotalPages 2 prints "of 3".
            if (overlayMenu.TotalPages > 0)
            {
                // Footer is two 35 px rows under the items: the page caption, then Previous at the
                // left and Next at the right of the same row, each only when such a page exists.
                Rectangle pageNumberSize = new Rectangle(0, menuSize.Height, menuSize.Width, 70);
                gradientBrush = new LinearGradientBrush(pageNumberSize, Color.FromArgb(115, 115, 115), Color.FromArgb(0, 0, 0), LinearGradientMode.Vertical);
                menuGraphics.FillRectangle(gradientBrush, pageNumberSize);
                gradientBrush.Dispose();

                StringFormat pageNumberFormat = new StringFormat();
                pageNumberFormat.Alignment = StringAlignment.Center;
                pageNumberFormat.LineAlignment = StringAlignment.Center;
                pageNumberFormat.FormatFlags = StringFormatFlags.NoWrap;

                using (Font font = new Font("Times New Roman", 20, FontStyle.Bold))
                {
                    Rectangle pageRectangle = new Rectangle(0, menuSize.Height, menuSize.Width, 35);
                    menuGraphics.DrawString("Page " + (overlayMenu.PageIndex + 1) + " of " + (overlayMenu.TotalPages + 1), font, Brushes.White, pageRectangle, pageNumberFormat);
                    menuSize.Height += 35;

                    Rectangle nextPreviousPageRectangle = new Rectangle(0, menuSize.Height, menuSize.Width, 35);

                    pageNumberFormat.Alignment = StringAlignment.Near;
                    pageNumberFormat.LineAlignment = StringAlignment.Near;
                    if (overlayMenu.PageIndex > 0)
                        menuGraphics.DrawString("Previous Page", font, Brushes.White, nextPreviousPageRectangle, pageNumberFormat);

                    pageNumberFormat.Alignment = StringAlignment.Far;
                    pageNumberFormat.LineAlignment = StringAlignment.Far;
                    if (overlayMenu.PageIndex < overlayMenu.TotalPages)
                        menuGraphics.DrawString("Next Page", font, Brushes.White, nextPreviousPageRectangle, pageNumberFormat);
                    menuSize.Height += 35;
                }

                pageNumberFormat.Dispose();
            }

            if (menuBitmap != null)
                menuBitmap.Dispose();

            // Nothing outside 400x600 was ever drawn on the scratch bitmap, so the result shows at
            // most that area.
            menuBitmap = new Bitmap(menuSize.Width, menuSize.Height, PixelFormat.Format32bppArgb);

            {
                Graphics graphics = Graphics.FromImage(menuBitmap);
                // Source and destination rectangles have the same size, so this is a 1:1 copy of
                // the scratch bitmap's top-left region.
                graphics.DrawImage(menuGraphicsBitmap, menuSize, 0, 0, menuSize.Width, menuSize.Height, GraphicsUnit.Pixel);
                graphics.Dispose();
                menuGraphicsBitmap.Dispose();
                menuGraphics.Dispose();
            }
        }

        /// <summary>
        /// Old bitmaps are disposed and the list is cleared first, so each call leaves exactly one
        /// bitmap per entry in statusList.Status.
        /// </summary>
        private void DrawStatus(DeviceControlOverlayStatusList statusList)
        {
            for (int c = 0; c < statusBitmapList.Count; c++)
            {
                if (statusBitmapList[c] != null)
                    statusBitmapList[c].Dispose();
            }
            statusBitmapList.Clear();

            for (int c = 0; c < statusList.Status.Count; c++)
            {
                DrawStatusContainer(statusList.Status[c]);
            }
        }

        /// <summary>
        /// Tile is 250 px wide and 35 (title) + 35 (only when Error is non-empty) + 30 per item +
        /// 10 tall; three items with an error give 35+35+100 = 170. Each row puts the item title in
        /// the left half and its value in the right half.
        /// </summary>
        private void DrawStatusContainer(DeviceControlOverlayStatus status)
        {
            int titleHeight = 35;
            int errorHeight = 0;

            if (status.Error.Length > 0)
                errorHeight = 35;

            int statusHeight = status.StatusItems.Count * 30 + 10;

            int statusWidth = 250;

            int totalHeight = titleHeight + errorHeight + statusHeight;

            Bitmap statusGraphicsBitmap = new Bitmap(statusWidth, totalHeight, PixelFormat.Format32bppArgb);

            Graphics statusGraphics = Graphics.FromImage(statusGraphicsBitmap);
            statusGraphics.Clear(Color.FromArgb(128, 220, 220, 220));

            Rectangle titleSize = new Rectangle(0, 0, statusWidth, titleHeight);
            LinearGradientBrush gradientBrush = new LinearGradientBrush(titleSize, Color.FromArgb(115, 115, 115), Color.FromArgb(0, 0, 0), LinearGradientMode.Vertical);
            statusGraphics.FillRectangle(gradientBrush, titleSize);
            gradientBrush.Dispose();

            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;

            using (Font font = new Font("Times New Roman", 20, FontStyle.Bold))
                statusGraphics.DrawString(status.Title, font, Brushes.White, titleSize, stringFormat);

            if (status.Error.Length > 0)
            {
                Rectangle errorSize = new Rectangle(0, titleHeight, statusWidth, errorHeight);
                statusGraphics.FillRectangle(Brushes.Red, errorSize.X, errorSize.Y, errorSize.Width, errorSize.Height);

                using (Font font = new Font("Arial", 15, FontStyle.Bold))
                    statusGraphics.DrawString("* " + status.Error + " *", font, Brushes.White, errorSize, stringFormat);
            }

            Rectangle statusItemsSize = new Rectangle(0, titleHeight + errorHeight, statusWidth, statusHeight);

            // The same format is reused; it switches to top-left alignment only after the centred
            // title and error are drawn.
            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.LineAlignment = StringAlignment.Near;

            using (Font font = new Font("Arial", 15, FontStyle.Bold))
            {
                // Row rectangle starts 10 px below the title and error bands and moves down 30 px
                // per item.
                RectangleF rectangle = new RectangleF(statusItemsSize.X, statusItemsSize.Y + 10, statusItemsSize.Width, 30);

                for (int c = 0; c < status.StatusItems.Count; c++)
                {
                    statusGraphics.DrawString(status.StatusItems[c].Title, font, Brushes.Orange, rectangle, stringFormat);

                    if (status.StatusItems[c].Type == StatusType.ProgressBar)
                    {
                        // Progress bar starts at the horizontal midpoint, 8 px into the row, with
                        // 10x10 cells.
                        DrawProgressBar(statusGraphics, status.StatusItems[c].Position, status.StatusItems[c].Size, (int)(rectangle.X + rectangle.Width / 2), (int)(rectangle.Y) + 8, 10, 10);
                    }
                    else if (status.StatusItems[c].Type == StatusType.Text)
                    {
                        RectangleF textRectangle = new RectangleF(rectangle.X + rectangle.Width / 2, rectangle.Y, rectangle.Width / 2, rectangle.Height);
                        statusGraphics.DrawString(status.StatusItems[c].Text, font, Brushes.Orange, textRectangle, stringFormat);
                    }

                    rectangle.Y += 30;
                }
            }

            stringFormat.Dispose();

            statusBitmapList.Add(statusGraphicsBitmap);
            statusGraphics.Dispose();
        }

        /// <summary>
        /// Draws totalSize cells side by side, each width px apart; the first currentPosition cells
        /// get the blue fill and the rest grey, so position 3 of 5 gives three blue and then two
        /// grey. A totalSize of zero or less draws nothing, and cells do not wrap at the bitmap
        /// width.
        /// </summary>
        private void DrawProgressBar(Graphics statusGraphics, int currentPosition, int totalSize, int x, int y, int width, int height)
        {          
            LinearGradientBrush positionBrush = new LinearGradientBrush(new Rectangle(x, y, width, height), Color.FromArgb(160, 208, 247), Color.FromArgb(36, 150, 245), LinearGradientMode.Vertical);
            LinearGradientBrush sizeBrush = new LinearGradientBrush(new Rectangle(x, y, width, height), Color.FromArgb(165, 165, 165), Color.FromArgb(94, 94, 94), LinearGradientMode.Vertical);

            for (int c = 0; c < totalSize; c++)
            {
                statusGraphics.DrawRectangle(Pens.Black, x, y, width, height);

                if (c < currentPosition)
                {
                    // Fill is inset 1 px so the black border stays visible.
                    statusGraphics.FillRectangle(positionBrush, x + 1, y + 1, width - 1, height - 1);
                }
                else
                {
                    statusGraphics.FillRectangle(sizeBrush, x + 1, y + 1, width - 1, height - 1);
                }

                x += width;
            }

            positionBrush.Dispose();
            sizeBrush.Dispose();
        }
        
        /// <summary>
        /// Only the first call's captureCard is used; once the instance exists, later arguments are
        /// ignored.
        /// </summary>
        public static DeviceControlOverlayManager GetInstance(CaptureCardImplementation captureCard)
        {
            if (deviceControlOverlayManager == null)
                deviceControlOverlayManager = new DeviceControlOverlayManager(captureCard);
            return deviceControlOverlayManager;
        }

        /// <summary>
        /// Starts the card with a single OSD branch and always reports true.
        /// </summary>
        public bool Initialize()
        {
            List<string> branchNames = new List<string>();
            branchNames.Add("OSD HD1");

            captureCard.Start(branchNames, 0, 0);           

            return true;
        }

        /// <summary>
        /// Order matters: the OSD is reset, bitmaps are redrawn and loaded, and UpdateOSDHD1 is
        /// called last. A null menu or status list keeps the previously drawn bitmaps, which are
        /// still reloaded. Always returns true.
        /// </summary>
        public bool UpdateOverlay(DeviceControlOverlayMenu overlayMenu, DeviceControlOverlayStatusList statusList)
        {
            lock (synchronizeObject)
            {
                captureCard.ResetOSDHD1();

                if (overlayMenu != null)
                    DrawMenu(overlayMenu);

                if (statusList != null)
                    DrawStatus(statusList);

                int opaque = 0xff;
                int transparent = 0xff;
                int widthHD1 = 720;
                int heightHD1 = 480;

                if (menuBitmap != null)
                {
                    // Each loaded bitmap is also written as a PNG to the temp folder, overwriting
                    // the file from the previous call.
                    menuBitmap.Save(Path.Combine(Path.GetTempPath(), "Menu.png"), ImageFormat.Png);
                    // Right-aligns the menu on the top edge; a 300 px wide menu lands at x=420.
                    captureCard.LoadOSDImageHD1(menuBitmap, widthHD1 - menuBitmap.Width, 0, opaque);
                }

                // Tiles step 256 px (250 wide plus a 6 px gap). From x=3 the second tile sits at
                // 259; the next step reaches 515, and 515+250 exceeds 720, so the third tile wraps
                // to x=3, 250 px higher.
                int positionX = 3;
                int positionY = heightHD1 - 250;

                for (int c = 0; c < statusBitmapList.Count; c++)
                {
                    if (statusBitmapList[c] != null)
                    {
                        statusBitmapList[c].Save(Path.Combine(Path.GetTempPath(), "Status" + c + ".png"), ImageFormat.Png);
                        captureCard.LoadOSDImageHD1(statusBitmapList[c], positionX, positionY, transparent);
                    }
                    // The position advances even for a null entry, so each tile's place depends
                    // only on its index.
                    positionX += 256;

                    if (positionX + 250 > widthHD1)
                    {
                        positionY -= 250;
                        positionX = 3;
                    }
                }

                // Commits everything loaded since the reset to the display.
                captureCard.UpdateOSDHD1();
            }

            return true;
        }
    }
}
