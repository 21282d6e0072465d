/*
 * Wraps the ordered list of status tiles; the renderer draws one bitmap per entry, in this order,
 * and an empty list clears all tiles.
 */
using System.Collections.Generic;

namespace C_Sharp_Application
{
    public class DeviceControlOverlayStatusList
    {
        private List<DeviceControlOverlayStatus> status;
        public List<DeviceControlOverlayStatus> Status
        {
            get { return status; }
            set { status = value; }
        }

        public DeviceControlOverlayStatusList()
        {
            this.status = new List<DeviceControlOverlayStatus>();
        }
    }
}
