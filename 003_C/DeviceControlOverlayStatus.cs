/*
 * Describes one status tile: a title, an optional error and the rows drawn beneath them. The
 * constructor sets empty strings and an empty row list, so the tile is drawn with no error band.
 */
using System.Collections.Generic;

namespace C_Sharp_Application
{
    public class DeviceControlOverlayStatus
    {
        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Must not be null, since the renderer reads its Length; a non-empty value adds a 35 px
        /// red band showing the text between asterisks.
        /// </summary>
        private string error;
        public string Error
        {
            get { return error; }
            set { error = value; }
        }

        private List<DeviceControlOverlayStatusItem> statusItems;
        public List<DeviceControlOverlayStatusItem> StatusItems
        {
            get { return statusItems; }
            set { statusItems = value; }
        }       

        public DeviceControlOverlayStatus()
        {
            this.title = "";
            this.error = "";
            this.statusItems = new List<DeviceControlOverlayStatusItem>();
        }
    }
}
