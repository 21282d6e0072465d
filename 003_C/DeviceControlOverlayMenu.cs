/*
 * Carries the menu items for one page of the overlay plus its paging state; the constructor starts
 * on the first page with an empty item list.
 */
using System.Collections.Generic;

namespace C_Sharp_Application
{
    public class DeviceControlOverlayMenu
    {
        private int pageIndex;
        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }

        /// <summary>
        /// The renderer reads this as the zero-based index of the last page: 0 hides the page
        /// footer, and 2 shows "Page n of 3".
        /// </summary>
        private int totalPages;
        public int TotalPages
        {
            get { return totalPages; }
            set { totalPages = value; }
        }

        private List<DeviceControlOverlayMenuItem> menuItems;
        public List<DeviceControlOverlayMenuItem> MenuItems
        {
            get { return menuItems; }
            set { menuItems = value; }
        }

        public DeviceControlOverlayMenu()
        {
            this.pageIndex = 0;
            this.totalPages = 0;
            this.menuItems = new List<DeviceControlOverlayMenuItem>();
        }
    }
}
