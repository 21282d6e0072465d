/*
 * A mutable record of five values: a StatusType, a title, a text, a position and a size. Each
 * property reads and writes its field directly, with no checks.
 */
namespace C_Sharp_Application
{
    public class DeviceControlOverlayStatusItem
    {
        private StatusType type;
        public StatusType Type
        {
            get { return type; }
            set { type = value; }
        }

        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        private string text;
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        private int position;
        public int Position
        {
            get { return position; }
            set { position = value; }
        }

        private int size;
        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// New items start as the Text type with empty strings and a position and size of zero, so
        /// Title and Text are not null until a caller sets them to null.
        /// </summary>
        public DeviceControlOverlayStatusItem()
        {
            this.type = StatusType.Text;
            this.title = "";
            this.text = "";
            this.position = 0;
            this.size = 0;
        }
    }
}
