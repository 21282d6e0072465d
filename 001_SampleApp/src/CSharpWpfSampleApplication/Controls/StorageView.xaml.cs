/*
 * Edits and drives a channel's storage feature object, which saves a stream to file. It covers the
 * output path, constant bitrate, automatic splitting into parts, and the start, stop, pause,
 * resume and split commands. UpdateView reads the storage state on the UI thread. It enables the
 * settings only while the branch is idle, and enables the transport buttons according to whether
 * writing is on or paused. The input handlers write each edited value back to Storage when a field
 * loses focus or a box changes, and each button calls the matching Storage command. Storage is
 * FeatureObject cast to IStorage, so the view expects the constructor to have been given an
 * IStorage.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using dlCsharpShell;
using Microsoft.Win32;
using SampleAppCommon;
using TraceClient;

namespace WpfSampleApp.Controls
{
    /// <summary>
    /// Interaction logic for StorageView.xaml
    /// </summary>
    public partial class StorageView : UserControl, IStorageView, IFeatureObjectView, IUpdateView, IResizeView, IEngineStateNotify
    {
        public IFeatureObject FeatureObject { get; private set; }

        /// <summary>
        /// This is null when FeatureObject is not an IStorage, and every member below dereferences
        /// it without a check.
        /// </summary>
        public IStorage Storage { get { return FeatureObject as IStorage; } }

        public event System.EventHandler UpdateControlView;

        #region Constructors

        public StorageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the XAML controls exist before the header and
        /// counter label are set.
        /// </summary>
        public StorageView(IFeatureObject storage) : this()
        {
            FeatureObject = storage;
            gbItemTitle.Header = storage.Title;
            lblRestCounter.Content = "";
            lblRestCounter.Visibility = Visibility.Visible;
        }
        #endregion

        public void NotifyEngineStateChanged(EntityEventType eventType)
        {
        }

        /// <summary>
        /// Update view
        /// </summary>
        public void UpdateView()
        {
            // A call from another thread is queued on the dispatcher and runs later.
            if (!CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(UpdateView));
                return;
            }
            chbEnableCBR.Visibility = Storage.UseCBR && !Storage.HideCBRInView ? Visibility.Visible : Visibility.Collapsed;
            chbEnableCBR.IsChecked = Storage.EnableCBR;
            // Settings are editable only while the branch is idle, so the user cannot change them
            // while the branch is busy or paused.
            chbEnableCBR.IsEnabled = Storage.BranchState == VIT_BRANCH_STATE.BRANCH_IDLE;
            edtPath.Text = Storage.SavePath;
            edtPath.IsReadOnly = Storage.BranchState != VIT_BRANCH_STATE.BRANCH_IDLE;
            btnBrowse.IsEnabled = Storage.BranchState == VIT_BRANCH_STATE.BRANCH_IDLE;
            edtPartCounter.Text = Storage.SplitPartCounter.ToString();
            edtPartCounter.IsEnabled = Storage.BranchState == VIT_BRANCH_STATE.BRANCH_IDLE;
            edtPartDuration.Text = Storage.SplitPartDuration.ToString();
            edtPartDuration.IsEnabled = Storage.BranchState == VIT_BRANCH_STATE.BRANCH_IDLE;
            chbAutoSplit.IsChecked = Storage.AutoSplit;
            chbAutoSplit.IsEnabled = Storage.BranchState == VIT_BRANCH_STATE.BRANCH_IDLE;
            chbTakeParts.IsChecked = Storage.UsePartsCounter;
            // Taking a fixed number of parts is offered only when auto split is checked and the
            // branch is idle.
            chbTakeParts.IsEnabled = chbAutoSplit.IsChecked.Value && Storage.BranchState == VIT_BRANCH_STATE.BRANCH_IDLE;

            // The width comes from the channel's current input. For example, a width of 1920 makes
            // this false and, for a storage name starting with MPEG, disables every transport
            // button.
            bool is_mpeg_sd = Storage.Channel.Input.VideoInputState.ulWidth <= 720;
            if (Storage.Name.StartsWith("MPEG") && !is_mpeg_sd) // Mpeg-I and Mpeg-II does not support HD
            {
                btnStart.IsEnabled = false;
                btnStop.IsEnabled = false;
                btnPause.IsEnabled = false;
                btnResume.IsEnabled = false;
                btnSplit.IsEnabled = false;
            }
            else
            {
                // Start needs an idle branch, Stop works while on or paused, Pause and Split work
                // only while on, and Resume works only while paused.
                btnStart.IsEnabled = Storage.BranchState == VIT_BRANCH_STATE.BRANCH_IDLE;
                btnStop.IsEnabled = Storage.BranchState == VIT_BRANCH_STATE.BRANCH_BUSY_ON || Storage.BranchState == VIT_BRANCH_STATE.BRANCH_BUSY_PAUSED;
                btnPause.IsEnabled = Storage.BranchState == VIT_BRANCH_STATE.BRANCH_BUSY_ON;
                btnResume.IsEnabled = Storage.BranchState == VIT_BRANCH_STATE.BRANCH_BUSY_PAUSED;
                btnSplit.IsEnabled = Storage.BranchState == VIT_BRANCH_STATE.BRANCH_BUSY_ON;
            }

            // A non-blank state message is appended after the state name, separated by "; ".
            lblBranchState.Content = string.IsNullOrWhiteSpace(Storage.StateMessage) ?
                Storage.Channel.Device.DlHelper.BranchStateName(Storage.BranchState) :
                string.Format("{0}; {1}", Storage.Channel.Device.DlHelper.BranchStateName(Storage.BranchState), Storage.StateMessage);

            // The progress label appears only while writing is on or paused and both auto split
            // and the parts counter are enabled.
            bool showRestPartsLabel = Storage.AutoSplit && Storage.UsePartsCounter &&
                (Storage.BranchState == VIT_BRANCH_STATE.BRANCH_BUSY_ON || Storage.BranchState == VIT_BRANCH_STATE.BRANCH_BUSY_PAUSED);

            lblRestCounter.Visibility = showRestPartsLabel ? Visibility.Visible : Visibility.Collapsed;
            if (showRestPartsLabel)
            {
                // The number of parts taken is derived from the rest counter. With 5 parts and 3
                // remaining, it reads "Taken 2 of 5".
                lblRestCounter.Content = String.Format("Taken {0} of {1}", (Storage.SplitPartCounter - Storage.SplitRestCounter),
                                                       Storage.SplitPartCounter);
            }
        }

        public void RaiseUpdateEvent()
        {
            if (UpdateControlView != null)
            {
                UpdateControlView(this, new EventArgs());
            }
        }


        public void ResizeView()
        {
        }

        public int GetHeight()
        {
            return System.Convert.ToInt32(ActualHeight);
        }

        #region Events handler
        private void edtNumericField_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the first character of the incoming text is checked. A non-digit marks the
            // event as handled, so that character is not inserted.
            e.Handled = !(char.IsDigit(e.Text, 0));
        }

        private void txtPath_Leave(object sender, RoutedEventArgs e)
        {
            // The path is committed when the field loses focus, with surrounding whitespace
            // trimmed.
            Storage.SavePath = edtPath.Text.Trim();
        }

        private void chbEnableCBR_CheckedChanged(object sender, RoutedEventArgs e)
        {
            Storage.EnableCBR = chbEnableCBR.IsChecked.HasValue && chbEnableCBR.IsChecked.Value;
        }

        private void edtPartCounter_Leave(object sender, RoutedEventArgs e)
        {
            int i;
            // Text that cannot be parsed is replaced by the stored value rather than written, so
            // Storage keeps its last valid count.
            if (!int.TryParse(edtPartCounter.Text.Trim(), out i))
            {
                edtPartCounter.Text = Storage.SplitPartCounter.ToString();
                return;
            }
            Storage.SplitPartCounter = i;
        }

        private void edtPartDuration_Leave(object sender, RoutedEventArgs e)
        {
            int i;
            if (!int.TryParse(edtPartDuration.Text.Trim(), out i))
            {
                edtPartDuration.Text = Storage.SplitPartDuration.ToString();
                return;
            }
            Storage.SplitPartDuration = i;
        }

        private void edtPartDuration_TextChanged(object sender, TextChangedEventArgs e)
        {
            string str = edtPartDuration.Text;
            // Caps the duration at five characters. Typing a sixth digit after "12345" cuts the
            // text back to "12345" and moves the caret to the end.
            if (str.Length > 5)
            {
                edtPartDuration.Text = str.Substring(0, 5);
                edtPartDuration.SelectionStart = 5;
            }
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // file dialog
            SaveFileDialog saveDialog;

            // filter starts as the storage's own file writer filter, and defaultExt stays empty
            // unless the fallback below runs.
            string filter = Storage.FileWriterFilterExtensionValue;
            string fileNameWoExt = "";
            string defaultExt = "";
            while (true)
            {
                // If building the dialog throws ArgumentException, the error is traced, a filter
                // and default extension are chosen from Storage.Name, and the dialog is built
                // again.
                try
                {
                    saveDialog = new SaveFileDialog
                                     {
                                         Title = "Select file to save stream"
                                     };
                    break;
                }
                catch (ArgumentException exc)
                {
                    TraceHelper.Write(TraceInfoLevel.TRACE, exc.ToString());
                    switch (Storage.Name)
                    {
                        case "TS":
                            defaultExt = "ts";
                            filter = "Video Files (*.ts)|*.ts";
                            break;
                        case "MP4":
                            defaultExt = "mp4";
                            filter = "Video Files (*.mp4)|*.mp4";
                            break;
                        case "MPEG-1":
                            defaultExt = "mpg";
                            filter = "Video Files (*.mpg)|*.mpg";
                            break;
                        // MPEG-2 uses the .ts extension, the same as TS.
                        case "MPEG-2":
                            defaultExt = "ts";
                            filter = "Video Files (*.ts)|*.ts";
                            break;
                        default:
                            fileNameWoExt = "";
                            filter = "All Files (*.*)|*.*";
                            break;
                    }
                }
            }

            string initialFile = Storage.SavePath;
            string initialDir = ".";
            // For a previous path such as "rec\out.ts", the dialog opens in the full path of "rec"
            // with "out.ts" prefilled. A bare file name or an empty path leaves initialDir as ".".
            if (!string.IsNullOrWhiteSpace(initialFile))
            {
                string initialFileDir = Path.GetDirectoryName(initialFile);
                initialDir = string.IsNullOrEmpty(initialFileDir) ? "." : Path.GetFullPath(initialFileDir);
                initialFile = Path.GetFileName(initialFile);
                saveDialog.FileName = initialFile;
            }

            // A "." directory is replaced by the folder that holds the entry assembly.
            saveDialog.InitialDirectory = initialDir == "." ? Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) : initialDir;

            try
            {
                // Setting Filter throws on a malformed filter string, and in that case all files
                // are offered instead.
                saveDialog.Filter = filter;
            }
            catch
            {
                saveDialog.Filter = "All Files (*.*)|*.*";
            }

            var result = saveDialog.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true stores the chosen
            // file.
            if (result != null && result.Value)
            {
                string fullFileName = saveDialog.FileName;
                string workDir = Path.GetDirectoryName(fullFileName) ?? "";
                string fileName = Path.GetFileNameWithoutExtension(fullFileName) ?? fileNameWoExt;
                string fileExt = Path.GetExtension(fullFileName);
                if (string.IsNullOrWhiteSpace(fileExt))
                {
                    fileExt = defaultExt;
                }

                // The name is rebuilt from directory, base name and extension, with leading or
                // trailing dots stripped from the extension. For example, "C:\v\clip.mp4" stays
                // "C:\v\clip.mp4", and a name with no extension takes defaultExt.
                fileName = Path.Combine(workDir, string.Format("{0}.{1}", fileName, fileExt.Trim('.')));
                // The text box and Storage receive the same path.
                edtPath.Text = Storage.SavePath = fileName;
            }
        }

        private void chbAutoSplit_CheckedChanged(object sender, RoutedEventArgs e)
        {
            Storage.AutoSplit = chbAutoSplit.IsChecked.HasValue && chbAutoSplit.IsChecked.Value;
            // Turning auto split off also unchecks Take parts, and the UpdateView call below then
            // disables that box.
            if (!Storage.AutoSplit)
            {
                chbTakeParts.IsChecked = false;
            }
            UpdateView();
        }

        private void chbTakeParts_CheckedChanged(object sender, RoutedEventArgs e)
        {
            Storage.UsePartsCounter = chbTakeParts.IsChecked.HasValue && chbTakeParts.IsChecked.Value;
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            // Each button forwards to the matching Storage command, and the button states set in
            // UpdateView decide which buttons can be clicked.
            Storage.Start();
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            Storage.Stop();
        }

        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            Storage.Pause();
        }

        private void btnResume_Click(object sender, RoutedEventArgs e)
        {
            Storage.Resume();
        }

        private void btnSplit_Click(object sender, RoutedEventArgs e)
        {
            Storage.Split();
        }
        #endregion
    }
}
