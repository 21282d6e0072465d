/*
 * A WPF control for a still-image grabber. The user picks the image type, a save-path pattern and
 * a picture count, starts a grab, and sees the grabber's branch state. The control is built around
 * an IFeatureObject that is exposed as IGrabber through an as-cast. UpdateView reads grabber state
 * on the UI thread, marshalling itself there if needed, and disables the grab controls while
 * IsGrabCompleted is false. The handlers write edits back to the grabber on Leave, selection
 * change or click.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using SampleAppCommon;

namespace WpfSampleApp.Controls
{
    #region GrabView
    /// <summary>
    /// Interaction logic for GrabView.xaml
    /// </summary>
    public partial class GrabView : UserControl, IGrabberView
    {
        /// <summary>
        /// An as-cast: this yields null when FeatureObject does not implement IGrabber.
        /// </summary>
        public IGrabber Grabber { get { return FeatureObject as IGrabber; } }
        public IFeatureObject FeatureObject { get; private set; }
        public event EventHandler UpdateControlView;

        //-----------------------------------------------------------------

        public GrabView()
        {
            InitializeComponent();
        }

        //-----------------------------------------------------------------

        public GrabView(IFeatureObject grabber)
            : this()
        {
            FeatureObject = grabber;
            gbItemTitle.Header = grabber.Title;

            // The combo box is filled once from KnownImageTypes, and then the grabber's current
            // type is selected.
            Grabber.KnownImageTypes.ForEach(
                it =>
                {
                    cbImageType.Items.Add(it);
                });

            cbImageType.SelectedItem = Grabber.ImageType;
        }

        //-----------------------------------------------------------------

        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
        }
        
        //-----------------------------------------------------------------
        
        public void UpdateView()
        {
            if (!CheckAccess())
            {
                // Called off the UI thread, UpdateView re-queues itself asynchronously and
                // returns.
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(UpdateView));
                return;
            }

            // A chained assignment: browse, grab and counter are enabled only once the previous
            // grab has completed, and the path box becomes read-only otherwise.
            btnGrabBrowse.IsEnabled = btnGrab.IsEnabled = edtGrabCounter.IsEnabled = Grabber.IsGrabCompleted;
            cbImageType.SelectedItem = Grabber.ImageType;
            txtStillImagePath.IsReadOnly = !btnGrab.IsEnabled;
            txtStillImagePath.Text = Grabber.StillImageSavePath;
            edtGrabCounter.Text = Grabber.GrabPictureCounter.ToString();

            // Shows the branch state name alone, or "name; message" when StateMessage is not
            // blank.
            lblGrabberBranchState.Content 
                = string.IsNullOrWhiteSpace(Grabber.StateMessage)
                ? Grabber.Channel.Device.DlHelper.BranchStateName(Grabber.BranchState) 
				: string.Format("{0}; {1}",
                    Grabber.Channel.Device.DlHelper.BranchStateName(Grabber.BranchState), 
                    Grabber.StateMessage);
        }

        //-----------------------------------------------------------------

        public void RaiseUpdateEvent()
        {
            if (UpdateControlView != null)
                UpdateControlView(this, new EventArgs());
        }

        //-----------------------------------------------------------------

        public void ResizeView()
        {
        }
        
        public int GetHeight()
        {
            return Convert.ToInt32(ActualHeight);
        }

        #endregion

        #region GUI events

        private void edtNumericField_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !Char.IsDigit(e.Text, 0);
        }

        //-----------------------------------------------------------------

        private void btnGrabBrowse_Click(object sender, RoutedEventArgs e)
        {
            var filter = Grabber.GrabWriterFilterExtensionValue;
            SaveFileDialog saveFileDlg;

            // If the SaveFileDialog rejects the grabber's filter string with an ArgumentException,
            // the error is traced and construction is retried with a JPEG-only filter. The loop
            // exits once construction succeeds.
            while (true) 
            {
                try
                {
                    saveFileDlg = new SaveFileDialog()
                    {
                        Filter = filter
                        ,
                        Title = "Select file to save still images"
                    };
                }
                catch (ArgumentException ex)
                {
                    TraceClient.TraceHelper.Write(TraceClient.TraceInfoLevel.TRACE, ex.ToString());
                    filter = @"Image files (*.jpg)|*.jpg";
                    continue;
                }
                break;
            } // while

            var cur_path = Grabber.StillImageSavePath;
            var initial_dir = ".";
            // With a non-blank path, the dialog starts in that path's directory, resolved to a
            // full path, and the file name is preselected. A blank path leaves "." and so opens
            // the entry assembly's folder.
            if (!string.IsNullOrWhiteSpace(cur_path))
            {
                initial_dir = Path.GetDirectoryName(Path.GetFullPath(cur_path)) ?? "";
                cur_path = Path.GetFileName(cur_path);
                saveFileDlg.FileName = cur_path;
            }

            saveFileDlg.InitialDirectory = initial_dir == "." ? Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) : initial_dir;

            if (saveFileDlg.ShowDialog() == true)
            {
                var filePath = saveFileDlg.FileName;

                // Get current directory, file name & extention
                var directory = Path.GetDirectoryName(filePath) ?? "";
                // Normalizes the chosen name into a numbered pattern. "C:\img\shot.png" becomes
                // "C:\img\shot_%0.png", and "frames%0" with no extension becomes "frames%0.jpg".
                var fileNameOnly = Path.GetFileNameWithoutExtension(filePath) ?? "snapshot_%0";
                var extension = Path.GetExtension(filePath);

                if (!fileNameOnly.Contains("%0"))
                    fileNameOnly += "_%0"; // Add number mask to file name

                if (string.IsNullOrWhiteSpace(extension))
                    extension = ".jpg";

                // The leading dot is trimmed from the extension because the format string adds its
                // own, which avoids "name..jpg".
                filePath = Path.Combine(directory, string.Format("{0}.{1}", fileNameOnly, extension.Trim(new[] {'.'})));

                // Rebuild full file name & full path
                txtStillImagePath.Text = Grabber.StillImageSavePath = filePath;
            }
        }

        //-----------------------------------------------------------------

        private void txtStillImagePath_Leave(object sender, RoutedEventArgs e)
        {
            // Typed paths are stored as entered, without the "%0" mask or the default extension
            // that the browse dialog adds.
            Grabber.StillImageSavePath = txtStillImagePath.Text.Trim();
        }

        //-----------------------------------------------------------------

        private void edtGrabCounter_Leave(object sender, RoutedEventArgs e)
        {
            int val;
            // Clamped to 1..100: "250" becomes 100 and "0" becomes 1. Unparsable text keeps the
            // old counter, which the next line shows again.
            if (int.TryParse(edtGrabCounter.Text.Trim(), out val))
                Grabber.GrabPictureCounter = val > 100 ? 100 : val < 1 ? 1 : val;

            edtGrabCounter.Text = Grabber.GrabPictureCounter.ToString();
        }

        //-----------------------------------------------------------------
        
        private void btnGrab_Click(object sender, RoutedEventArgs e)
        {
            // No completion check happens here; UpdateView disables this button while a grab is
            // incomplete.
            Grabber.Grab();
        }

        //-----------------------------------------------------------------

        private void cbImageType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The items are the StillImageType values added in the constructor, so the selected
            // item is cast back to that type.
            Grabber.ImageType = (StillImageType) cbImageType.SelectedItem;
        }

        #endregion
    }
}
