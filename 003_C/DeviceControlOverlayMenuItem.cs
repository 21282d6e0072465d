/*
 * Holds one menu row's label, whether it shows a submenu marker and whether it is drawn in the
 * enabled colour. A new item has an empty label and no marker, and it is disabled, so it renders
 * grey until enabled.
 */
namespace C_Sharp_Application
{
    public class DeviceControlOverlayMenuItem
    {
        private string text;
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        private bool hasSubMenu;

        public bool HasSubMenu
        {
            get { return hasSubMenu; }
            set { hasSubMenu = value; }
        }


        private bool enabled;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public DeviceControlOverlayMenuItem()
        {
            this.text = "";
            this.hasSubMenu = false;
            this.enabled = false;
        }
    }
}
