/*
 * Drives a video capture card through the m_livewire wrapper from a Windows Forms window.
 * Construction reads branch and component names from app.conf, restores field values and the
 * window position from the registry, initializes the library from an XML profile, and subscribes
 * this form for event-log notifications. Button handlers first check that the library is
 * initialized, then check the target branch's state before they start, pause, resume, split, stop
 * or grab on it. Notify decodes packed event codes into timecode labels, camera detection results
 * and audio levels. The audio levels sit in fields guarded by two locks, which
 * AudioMeterTimer_Tick reads on the UI thread. UninitializeComponent, run from Dispose, saves
 * settings back to the registry and tears the library down; choosing a new profile repeats the
 * same teardown and setup.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using LiveWireLib;
using LivewireCSharpShell;

namespace C_Sharp_Application
{
	/// <summary>
	/// Implementing IEventLogNotifyRemote lets m_livewire.advise(this) deliver event-log entries to
	/// Notify, which is the path for remote, membrane, timecode, audio and detection events.
	/// </summary>
	public class mainWindow : System.Windows.Forms.Form, IEventLogNotifyRemote
	{
        /// <summary>
        /// Identifying value passed with m_iNotificationToken to grab2, so a notification from the
        /// library can be matched to a grab request rather than a capture.
        /// </summary>
        public const int m_iGrab2NotificationValue = 11;
        /// <summary>
        /// Identifying value passed with m_iNotificationToken to start on the capture branch; it is
        /// distinct from the grab value so the two requests can be told apart.
        /// </summary>
        public const int m_iCaptureNotificationValue = 10;
        /// <summary>
        /// Command id of the "Debug..." entry the constructor appends to the system menu; WndProc
        /// compares the system-command WParam against it.
        /// </summary>
        private const int m_debugPropertyPagesId = 257;

        private LivewireCSharpShell.Livewire m_livewire;
        private LiveWireLib.IOsdControlRemote m_lcd;
        private LiveWireLib.IOsdControlRemote m_OsdHd1;
        /// <summary>
        /// Token returned by register_notification; UninitializeComponent only unregisters when it
        /// is non-zero, and zero is also the field's default before registration.
        /// </summary>
        private int m_iNotificationToken;
        /// <summary>
        /// Public flags cleared to false immediately before each grab2 or capture start request.
        /// </summary>
        public bool m_bGrab2NotificationDone;
        public bool m_bCaptureNotificationDone;
        private string m_sXmlFilename;
        private string m_sOsdImage;
        private string m_sRegistryPath;
        /// <summary>
        /// Holds -1 when no input frequency could be read; RefreshCameraDetection only lists a
        /// camera frequency line for other values.
        /// </summary>
        private long m_lCameraFreq;
        /// <summary>
        /// Each detected-input field uses -1 cast to the enum to mean "not read or query failed",
        /// and RefreshCameraDetection leaves that input out of the list entirely.
        /// </summary>
        private LiveWireLib.VIT_DETECTED_DVI_INPUT m_lDvi1Camera;
        private LiveWireLib.VIT_DETECTED_DVI_INPUT m_lDvi2Camera;
        private LiveWireLib.VIT_DETECTED_DVI_INPUT m_lSdi1Camera;
        private LiveWireLib.VIT_DETECTED_DVI_INPUT m_lSdi2Camera;
        private LiveWireLib.VIT_DETECTED_DVI_INPUT m_lSd1Camera;
        private LiveWireLib.VIT_DETECTED_DVI_INPUT m_lSd2Camera;
        /// <summary>
        /// Set to -1 cast to the enum when the status query throws, which RefreshStatus uses to
        /// hide the device status label.
        /// </summary>
        private LiveWireLib.VIT_DEVICE_STATUS m_lDeviceStatus;
        private bool m_dspDeviceExist;
        private LiveWireLib.VIT_DEVICE_STATUS m_lDspDeviceStatus;
        /// <summary>
        /// Capture branch name and its storage components; each storage entry is either a bare
        /// component name or "Name(.ext)", and startButton_Click sets a file path on every entry.
        /// </summary>
        private string m_capture1_branch;
        private string[] m_capture1_storage;
        private string m_capture2_branch;
        private string[] m_capture2_storage;
        private string m_preview1_branch;
        private string m_preview1_component;
        /// <summary>
        /// Grab branch and storage names stay empty unless app.conf supplies them; empty names are
        /// not offered in grabBranchCmb.
        /// </summary>
        private string m_grab1_branch;
        private string m_grab1_storage;
        private string m_grab2_branch;
        private string m_grab2_storage;
        private string m_grab3_branch;
        private string m_grab3_storage;
        /// <summary>
        /// OSD component used by every text, image, flush, pan-scan and update call on the OSD tab
        /// and by the live OSD typing.
        /// </summary>
        private string m_osd1_component;
        private string m_osd1_branch;
        private string m_osd2_branch;
        private string m_osd3_branch;
        private string m_osd4_branch;
        private string m_osd5_branch;
        private string m_streamer_branch;
        /// <summary>
        /// Component queried for board id, microcode version, device status, per-input camera
        /// detection and input frequency; defaults to "Device" and can be replaced by the
        /// DetectionComponent key in app.conf.
        /// </summary>
        private string m_CameraDetectionComponent;
        private string m_DVI1CameraName;
        private string m_DVI2CameraName;
        private string m_SDI1CameraName;
        private string m_SDI2CameraName;
        private string m_SD1CameraName;
        private string m_SD2CameraName;
        private string m_InputFrequencyName;
        /// <summary>
        /// Caches "storage|filename" from the last grab so set_path is only called again when
        /// either part changes; cleared whenever the library is reinitialized or torn down.
        /// </summary>
        private string m_sLastGrabPath;
        /// <summary>
        /// These two locks guard m_AudioLevelRight and m_AudioLevelLeft, which Notify writes and
        /// AudioMeterTimer_Tick reads.
        /// </summary>
        private object RightAudioLock;
        private object LeftAudioLock;
        /// <summary>
        /// Audio levels in whole dBFS, computed in Notify; the meter adds them to the progress bar
        /// maximum of 90.
        /// </summary>
        private int m_AudioLevelRight;
        private int m_AudioLevelLeft;
        private string m_osd_control_interface;
        /// <summary>
        /// Flags kept as text from app.conf; hasLCD is compared against "1" and hasStreamer against
        /// "0".
        /// </summary>
        private string m_hasLCD;
        private string m_hasStreamer;
        private int m_iPciVersion;
        private int m_iBoardId;
        /// <summary>
        /// Cursor for live OSD typing in overlay pixels; UpdateLiveOsdPosition wraps it inside 720
        /// by 480.
        /// </summary>
        private int m_iLiveOsdCurrentX;
        private int m_iLiveOsdCurrentY;
        private System.Random m_LiveOsdRandom;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel mainPanel;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel captureStatus;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.OpenFileDialog openXmlFileDialog;
        private System.Windows.Forms.SaveFileDialog saveOutputFileDialog;
        private System.Windows.Forms.ToolStripStatusLabel grabStatus;
        private System.Windows.Forms.ToolStripStatusLabel osd1Status;
        private System.Windows.Forms.SaveFileDialog saveGrabFileDialog;
        private System.Windows.Forms.OpenFileDialog openImageDialog;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.ToolStripStatusLabel streamerStatus;

        /// <summary>
        /// Its window handle is handed to set_previewWindow before the preview branch starts, so
        /// video renders inside this panel.
        /// </summary>
        protected System.Windows.Forms.Panel previewWindow;
        
        private System.Windows.Forms.ToolStripStatusLabel osd2Status;
        private System.Windows.Forms.ToolStripStatusLabel osd1Label;
        private System.Windows.Forms.ToolStripStatusLabel osd2Label;
        private System.Windows.Forms.ToolStripStatusLabel streamerLabel;        
        
        private System.Windows.Forms.ToolStripStatusLabel deviceLabel;
        private System.Windows.Forms.ToolStripStatusLabel deviceStatus;
        private System.Windows.Forms.ToolStripStatusLabel dspLabel;
        private System.Windows.Forms.ToolStripStatusLabel dspStatus;
        
        private System.Windows.Forms.TabControl MainMenuTab;
        private System.Windows.Forms.TabPage SettingsTab;
        private System.Windows.Forms.Button AutoDetectionBtn;
        private System.Windows.Forms.Button PropertiesBtn;
        private System.Windows.Forms.Button xmlBrowseBtn;
        private System.Windows.Forms.CheckBox Previewchk;
        private System.Windows.Forms.TabPage CaptureTab;
        private System.Windows.Forms.Button captureBrowseBtn;
        private System.Windows.Forms.TextBox captureFilenameTxt;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button captureStopBtn;
        private System.Windows.Forms.Button captureResumeBtn;
        private System.Windows.Forms.Button captureSplitBtn;
        private System.Windows.Forms.Button capturePauseBtn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox captureDurationTxt;
        private System.Windows.Forms.TextBox captureSegmentTxt;
        private System.Windows.Forms.Button captureStartBtn;
        private System.Windows.Forms.TabPage GrabTab;
        private System.Windows.Forms.Button grabBrowseBtn;
        private System.Windows.Forms.TextBox grabFilenameTxt;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button grabStopBtn;
        private System.Windows.Forms.TextBox grabEachTxt;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox grabNbTxt;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button grabBtn;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox grabBranchCmb;
        private System.Windows.Forms.TabPage OSDTab;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button osdLoadTextBtn;
        private System.Windows.Forms.TextBox osdTextTxt;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox OsdAlphaTxt;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox OsdXTxt;
        private System.Windows.Forms.TextBox OsdYTxt;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox OsdBgdAlphaTxt;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox OsdBoldChk;
        private System.Windows.Forms.TextBox OsdFontSizeTxt;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox OsdFontTxt;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button BackgroundColorBtn;
        private System.Windows.Forms.Button TextColorBtn;
        private System.Windows.Forms.CheckBox OsdItalicChk;
        private System.Windows.Forms.Button osdLoadImageBtn;
        private System.Windows.Forms.Button osdResetbtn;
        private System.Windows.Forms.CheckBox osdChk;
        private System.Windows.Forms.ComboBox osdBranchcmb;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TabPage camDetectionTab;
        private System.Windows.Forms.Button CameraDetectionRefreshBtn;
        private System.Windows.Forms.ListBox CameraList;
        private System.Windows.Forms.TabPage StreamerTab;
        private System.Windows.Forms.Button streamerStopBtn;
        private System.Windows.Forms.Button streamerStartBtn;
        private System.Windows.Forms.TabPage StatusTab;
        private System.Windows.Forms.Label DSPStatusLbl;
        private System.Windows.Forms.Label DeviceStatusLbl;
        private System.Windows.Forms.Label BoardIdLbl;
        private System.Windows.Forms.Label PCIElbl;
        private System.Windows.Forms.Button UpdateDropDownBtn;
        private System.Windows.Forms.TextBox xPositionTxt;
        private System.Windows.Forms.TextBox yPositionTxt;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ProgressBar AudioBarLeft;
        private System.Windows.Forms.ProgressBar AudioBarRight;
        private System.Windows.Forms.Label AudioLeftLbl;
        private System.Windows.Forms.Label AudioRightLbl;
        private System.Windows.Forms.Timer AudioMeterTimer;
        private System.Windows.Forms.TextBox LiveOsdTxt;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button LiveOSDTriggerTimerBtn;
        private System.Windows.Forms.Timer LiveOsdTimer;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label EncodedTcLbl;
        private System.Windows.Forms.Label InputTcLbl;
        private System.Windows.Forms.Button button1;
        private Button OsdPanscanBtn;

        
        /// <summary>
        /// Reads microcode version, board id and device status from the detection component and DSP
        /// status from "DspDevice", then shows them on the Status tab and in the status strip. Does
        /// nothing unless the library exists and is initialized.
        /// </summary>
        private void RefreshStatus()
        {
            if ((m_livewire != null) && (m_livewire.isInitialized()))
            {
                // Clearing the frequency here means a stale value is not listed before the next
                // detection poll reads it again.
                m_lCameraFreq = -1;
                m_iPciVersion = m_livewire.get_parameterValue(m_CameraDetectionComponent, "Pci Microcode Version");
                m_iBoardId = m_livewire.get_parameterValue(m_CameraDetectionComponent, "Board Id");
                try
                {
                    m_lDeviceStatus = (LiveWireLib.VIT_DEVICE_STATUS)m_livewire.get_parameterValue(m_CameraDetectionComponent, "Status");
                }
                catch (Exception)
                {
                    // A failed status read becomes the -1 sentinel so the label below is hidden
                    // instead of showing an old value.
                    m_lDeviceStatus = (VIT_DEVICE_STATUS)(-1);
                }
                
                try
                {
                    // If is_component or the status read throws, the catch marks the DSP as absent
                    // so its label is hidden.
                    m_dspDeviceExist = m_livewire.is_component("DspDevice");
                    m_lDspDeviceStatus = (LiveWireLib.VIT_DEVICE_STATUS)m_livewire.get_parameterValue("DspDevice", "Status");
                }
                catch (Exception)
                {
                    m_dspDeviceExist = false;
                }
                
                // Both values are shown in hexadecimal; for example a board id of 258 displays as
                // "Board ID: 102".
                PCIElbl.Text = "PCIE: " + m_iPciVersion.ToString("X");
                BoardIdLbl.Text = "Board ID: " + m_iBoardId.ToString("X");
                
                
                // The -1 sentinel from the catch above hides the label; any real status is written
                // to both the tab label and the status strip.
                if (m_lDeviceStatus != (LiveWireLib.VIT_DEVICE_STATUS)(-1))
                {
                    DeviceStatusLbl.Visible = true;
                    DeviceStatusLbl.Text = "Device Status: " + m_lDeviceStatus.ToString();
                    deviceStatus.Text = m_lDeviceStatus.ToString();
                }
                else
                {
                    DeviceStatusLbl.Visible = false;
                }
                
                // DSP status is shown only when the component exists and its read did not throw.
                if (m_dspDeviceExist)
                {
                    DSPStatusLbl.Visible = true;
                    DSPStatusLbl.Text = "DSP Status: " + m_lDspDeviceStatus.ToString();
                    dspStatus.Text = m_lDspDeviceStatus.ToString();
                }
                else
                {
                    DSPStatusLbl.Visible = false;
                }
            }
        }

        private void RefreshCameraDetection()
        {
            int lFrequency;
            
            CameraList.Items.Clear();
            
            // The DVI inputs each read their own "DVI1 D Frequency" or "DVI2 D Frequency"
            // parameter.
            if (m_lDvi1Camera != (LiveWireLib.VIT_DETECTED_DVI_INPUT)(-1))
            {
                if (!m_lDvi1Camera.ToString().Contains("NONE"))
                {
                    lFrequency = m_livewire.get_parameterValue(m_CameraDetectionComponent, "DVI1 D Frequency");
                    CameraList.Items.Add("DVI1: " + m_lDvi1Camera.ToString() + "@" + lFrequency);
                }
                else
                    CameraList.Items.Add("DVI1: " + m_lDvi1Camera.ToString());
            }
            
            if (m_lDvi2Camera != (LiveWireLib.VIT_DETECTED_DVI_INPUT)(-1))
            {
                if (!m_lDvi2Camera.ToString().Contains("NONE"))
                {
                    lFrequency = m_livewire.get_parameterValue(m_CameraDetectionComponent, "DVI2 D Frequency");
                    CameraList.Items.Add("DVI2: " + m_lDvi2Camera.ToString() + "@" + lFrequency);
                }
                else
                    CameraList.Items.Add("DVI2: " + m_lDvi2Camera.ToString());
            }
            
            // SDI1 and the composite input both read "FrameRate", while SDI2 and S-Video both read
            // "FrameRate 2".
            if (m_lSdi1Camera != (LiveWireLib.VIT_DETECTED_DVI_INPUT)(-1))
            {
                if (!m_lSdi1Camera.ToString().Contains("NONE"))
                {
                    lFrequency = m_livewire.get_parameterValue(m_CameraDetectionComponent, "FrameRate");
                    CameraList.Items.Add("SDI1: " + m_lSdi1Camera.ToString() + "@" + lFrequency);
                }
                else
                    CameraList.Items.Add("SDI1: " + m_lSdi1Camera.ToString());
            }
            
            if (m_lSdi2Camera != (LiveWireLib.VIT_DETECTED_DVI_INPUT)(-1))
            {
                if (!m_lSdi2Camera.ToString().Contains("NONE"))
                {
                    lFrequency = m_livewire.get_parameterValue(m_CameraDetectionComponent, "FrameRate 2");
                    CameraList.Items.Add("SDI2: " + m_lSdi2Camera.ToString() + "@" + lFrequency);
                }
                else
                    CameraList.Items.Add("SDI2: " + m_lSdi2Camera.ToString());
            }
            
            if (m_lSd1Camera != (LiveWireLib.VIT_DETECTED_DVI_INPUT)(-1))
            {
                if (!m_lSd1Camera.ToString().Contains("NONE"))
                {
                    lFrequency = m_livewire.get_parameterValue(m_CameraDetectionComponent, "FrameRate");
                    CameraList.Items.Add("Comp: " + m_lSd1Camera.ToString() + "@" + lFrequency);
                }
                else
                    CameraList.Items.Add("Comp: " + m_lSd1Camera.ToString());
            }
            
            if (m_lSd2Camera != (LiveWireLib.VIT_DETECTED_DVI_INPUT)(-1))
            {
                if (!m_lSd2Camera.ToString().Contains("NONE"))
                {
                    lFrequency = m_livewire.get_parameterValue(m_CameraDetectionComponent, "FrameRate 2");
                    CameraList.Items.Add("SVideo: " + m_lSd2Camera.ToString() + "@" + lFrequency);
                }
                else
                    CameraList.Items.Add("SVideo: " + m_lSd2Camera.ToString());
            }
            
            // The overall input frequency goes last and only when the last read succeeded.
            if (m_lCameraFreq != -1)
            {
                CameraList.Items.Add("Camera Frequency: " + m_lCameraFreq.ToString());
            }
        }
        
        
        /// <summary>
        /// Reads one detection parameter, named by sCamera, from the detection component. Returns
        /// -1 cast to the enum when the library is missing or uninitialized or when the read
        /// throws, which is the sentinel every caller treats as "no data".
        /// </summary>
        private LiveWireLib.VIT_DETECTED_DVI_INPUT PollCameraStatus(String sCamera)
        {
            LiveWireLib.VIT_DETECTED_DVI_INPUT lCameraStatus;
            
            if ((m_livewire != null))
            {
                if (m_livewire.isInitialized())
                {
                    try
                    {
                        lCameraStatus = (LiveWireLib.VIT_DETECTED_DVI_INPUT)m_livewire.get_parameterValue(m_CameraDetectionComponent, sCamera);
                    }
                    catch (Exception)
                    {
                        lCameraStatus = (VIT_DETECTED_DVI_INPUT)(-1);
                    }
                }
                else
                {
                    return (VIT_DETECTED_DVI_INPUT)(-1);
                }
            }
            else
            {
                return (VIT_DETECTED_DVI_INPUT)(-1);
            }
            
            return lCameraStatus;
        }
        
        /// <summary>
        /// Refreshes all six input fields and the input frequency from the library, then redraws
        /// CameraList. Each field is reset to -1 first, so an input whose read fails shows nothing
        /// rather than its previous value.
        /// </summary>
        private void PollCameraDetection()
        {
            m_lDvi1Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            m_lDvi2Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            m_lSdi1Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            m_lSdi2Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            m_lSd1Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            m_lSd2Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            
            m_lDvi1Camera = PollCameraStatus(m_DVI1CameraName);
            m_lDvi2Camera = PollCameraStatus(m_DVI2CameraName);
            m_lSdi1Camera = PollCameraStatus(m_SDI1CameraName);
            m_lSdi2Camera = PollCameraStatus(m_SDI2CameraName);
            m_lSd1Camera = PollCameraStatus(m_SD1CameraName);
            m_lSd2Camera = PollCameraStatus(m_SD2CameraName);
            
            // A throw from the frequency read leaves -1, which suppresses the "Camera Frequency"
            // line.
            try
            {
                m_lCameraFreq = m_livewire.get_parameterValue(m_CameraDetectionComponent, m_InputFrequencyName);
            }
            catch (Exception)
            {
                m_lCameraFreq = -1;
            }
            
            RefreshCameraDetection();
        }
        
        /// <summary>
        /// Builds the form in a fixed order: field defaults, app.conf overrides, the system-menu
        /// entry, designer controls, registry values, combo boxes, and finally the library. Combo
        /// contents depend on app.conf being read first, and registry writes into text boxes need
        /// InitializeComponent to have run.
        /// </summary>
        public mainWindow()
		{
			m_sXmlFilename = "ActiveProfile.xml";
            m_sOsdImage = "calvavio.bmp";
            // Registry key under HKEY_CURRENT_USER holding the last profile, file names, counts
            // and window position; UninitializeComponent writes the same value names.
            m_sRegistryPath = "HKEY_CURRENT_USER\\Software\\Calvavio Multimedia\\livewire test application";
            m_lCameraFreq = -1;
            m_lDvi1Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            m_lDvi2Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            m_lSdi1Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            m_lSdi2Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            m_lSd1Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            m_lSd2Camera = (VIT_DETECTED_DVI_INPUT)(-1);
            
            
            // Default storage list for capture 1; the text in parentheses is the extension that
            // startButton_Click substitutes into the capture file name for that component.
            m_capture1_branch = "Capture";
            m_capture1_storage = new string[5];
            m_capture1_storage[0] = "File Source";
            m_capture1_storage[1] = "Storage(.mpg)";
            m_capture1_storage[2] = "Audio Storage(.mpa)";
            m_capture1_storage[3] = "Video Storage(.mpv)";
            m_capture1_storage[4] = "MPEG4 Encoder(.mp4)";
            
            m_capture2_branch = "Capture 2";
            m_capture2_storage = new string[5];
            m_capture2_storage[0] = "File Source 2";
            m_capture2_storage[1] = "Storage 2(.mpg)";
            m_capture2_storage[2] = "Audio Storage 2(.mpa)";
            m_capture2_storage[3] = "Video Storage 2(.mpv)";
            m_capture2_storage[4] = "MPEG4 Encoder 2(.mp4)";
            
            m_preview1_branch = "Preview";
            m_preview1_component = "Video Preview";

            // Empty strings mean "not configured"; the combo-filling code below skips them and
            // app.conf may fill them in.
            m_grab1_branch = "";
            m_grab1_storage = "";
            
            m_grab2_branch = "";
            m_grab2_storage = "";
            
            m_grab3_branch = "";
            m_grab3_storage = "";
            
            m_osd1_component = "";
            m_osd1_branch = "";
            
            m_osd2_branch = "";
            m_osd3_branch = "";
            m_osd4_branch = "";
            m_osd5_branch = "";
            
            m_streamer_branch = "";
            
            // Default names of the detection component and its per-input parameters, each
            // overridable by a key of the same role in app.conf.
            m_CameraDetectionComponent = "Device";
            m_DVI1CameraName = "DVI Camera";
            m_DVI2CameraName = "DVI2 Camera";
            m_SDI1CameraName = "SDI Camera";
            m_SDI2CameraName = "SDI2 Camera";
            m_SD1CameraName = "SD Camera";
            m_SD2CameraName = "SD2 Camera";
            m_InputFrequencyName = "Input Frequency";
            
            m_sLastGrabPath = "";
            RightAudioLock = new Object();
            LeftAudioLock = new Object();
            
            m_osd_control_interface = "";
            m_hasLCD = "0";
            m_hasStreamer = "0";
            
            m_LiveOsdRandom = new System.Random();

            // Read in config file for TestApp
            // Specifying different component names.
            //   --> needed for GEN3 cards with multiple branches of the same type.
            try
            {
                // Each line of app.conf is "key: value". A line that splits on ':' into anything
                // but two parts is ignored; for example "capture1: C:\x" yields three parts and is
                // skipped. Unknown keys are ignored, and a missing or unreadable file is swallowed
                // by the empty catch so the defaults above stay in force.
                System.IO.StreamReader sr = System.IO.File.OpenText("app.conf");
                String str = "";
                string[] split;

                while ((str = sr.ReadLine()) != null)
                {
                    split = str.Split(':');
                    // Exactly one colon is required, so neither keys nor values can contain ':'.
                    if (split.Length == 2)
                    {
                        // Read in branch names.
                        switch (split[0].Trim())
                        {
                            case "capture1":
                                {
                                    m_capture1_branch = split[1].Trim();
                                }
                                break;

                            case "capture1storage":
                                {
                                    
                                    // Read in component names for components
                                    // with storage capabilities.
                                    m_capture1_storage = split[1].Trim().Split(',');

                                    // Storage values are comma separated and each entry is
                                    // trimmed; "Storage(.mpg), Audio Storage(.mpa)" becomes two
                                    // entries, replacing the whole default list.
                                    for (int i = 0; i < m_capture1_storage.Length; ++i)
                                    {
                                        m_capture1_storage[i] = m_capture1_storage[i].Trim();
                                    }
                                }
                                break;

                            case "capture2":
                                {
                                    m_capture2_branch = split[1].Trim();
                                }
                                break;

                            case "capture2storage":
                                {
                                    
                                    // Read in component names for components
                                    // with storage capabilities.
                                    m_capture2_storage = split[1].Trim().Split(',');

                                    for (int i = 0; i < m_capture2_storage.Length; ++i)
                                    {
                                        m_capture2_storage[i] = m_capture2_storage[i].Trim();
                                    }
                                }
                                break;

                            case "preview1":
                                {
                                    m_preview1_branch = split[1].Trim();
                                }
                                break;

                            case "preview1cmpnt":
                                {
                                    m_preview1_component = split[1].Trim();
                                }
                                break;

                            case "grab1":
                                {
                                    m_grab1_branch = split[1].Trim();
                                }
                                break;

                            case "grab1storage":
                                {
                                    m_grab1_storage = split[1].Trim();
                                }
                                break;

                            case "grab2":
                                {
                                    m_grab2_branch = split[1].Trim();
                                }
                                break;

                            case "grab2storage":
                                {
                                    m_grab2_storage = split[1].Trim();
                                }
                                break;

                            case "grab3":
                                {
                                    m_grab3_branch = split[1].Trim();
                                }
                                break;

                            case "grab3storage":
                                {
                                    m_grab3_storage = split[1].Trim();
                                }
                                break;

                            case "osdbranch1":
                                {
                                    m_osd1_branch = split[1].Trim();
                                }
                                break;

                            case "osdcomponent1":
                                {
                                    m_osd1_component = split[1].Trim();
                                }
                                break;

                            case "osd2":
                                {
                                    m_osd2_branch = split[1].Trim();
                                }
                                break;

                            case "osd3":
                                {
                                    m_osd3_branch = split[1].Trim();
                                }
                                break;

                            case "osd4":
                                {
                                    m_osd4_branch = split[1].Trim();
                                }
                                break;

                            case "osd5":
                                {
                                    m_osd5_branch = split[1].Trim();
                                }
                                break;

                            case "StreamerBranch":
                                {
                                    m_streamer_branch = split[1].Trim();
                                }
                                break;

                            case "osdinterface":
                                {
                                    m_osd_control_interface = split[1].Trim();
                                }
                                break;

                            case "hasLCD":
                                {
                                    m_hasLCD = split[1].Trim();
                                }
                                break;

                            case "hasStreamer":
                                {
                                    m_hasStreamer = split[1].Trim();
                                }
                                break;

                            case "DetectionComponent":
                                {
                                    m_CameraDetectionComponent = split[1].Trim();
                                }
                                break;

                            case "DVI1":
                                {
                                    m_DVI1CameraName = split[1].Trim();
                                }
                                break;

                            case "DVI2":
                                {
                                    m_DVI2CameraName = split[1].Trim();
                                }
                                break;

                            case "SDI1":
                                {
                                    m_SDI1CameraName = split[1].Trim();
                                }
                                break;

                            case "SDI2":
                                {
                                    m_SDI2CameraName = split[1].Trim();
                                }
                                break;

                            case "SD1":
                                {
                                    m_SD1CameraName = split[1].Trim();
                                }
                                break;

                            case "SD2":
                                {
                                    m_SD2CameraName = split[1].Trim();
                                }
                                break;

                            case "InputFrequency":
                                {
                                    m_InputFrequencyName = split[1].Trim();
                                }
                                break;

                        }
                    }
                }

                sr.Close();
            }
            catch (System.Exception)
            {

            }

            // Adding 'Debug...' entry to the system menu ///////////////////
            const int MF_SEPARATOR = 0x800;
            // A separator and a "Debug..." item are appended to the window's system menu; WndProc
            // reacts when the item is chosen. Reading this.Handle here creates the window handle
            // before InitializeComponent runs.
            const int MF_STRING = 0x0;

            // Passing 0 for bReset asks for the menu handle the window can modify instead of
            // resetting it to the default menu.
            IntPtr hMenu = apiGetSystemMenu(this.Handle, 0);
            apiAppendMenu(hMenu, MF_SEPARATOR, 0, null);

            apiAppendMenu(hMenu, MF_STRING, m_debugPropertyPagesId, "Debug...");
            ////////////////////////////////////////////////////////////////

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Registry.GetValue returns null when the key is missing or has no default value, so
			// the first run takes the else branch and creates the key with an empty default value;
			// later runs find that value and restore the saved settings.
			if (Microsoft.Win32.Registry.GetValue( m_sRegistryPath, "", null) != null)
			{
                m_sXmlFilename = Microsoft.Win32.Registry.GetValue(m_sRegistryPath, "Properties File Name", "ActiveProfile.xml").ToString();
                captureFilenameTxt.Text = Microsoft.Win32.Registry.GetValue(m_sRegistryPath, "Mpeg File Name", "mpegFile.mpg").ToString();
                captureDurationTxt.Text = Microsoft.Win32.Registry.GetValue(m_sRegistryPath, "Capture Duration", "0").ToString();
                captureSegmentTxt.Text = Microsoft.Win32.Registry.GetValue(m_sRegistryPath, "Capture Segments", "1").ToString();
                grabFilenameTxt.Text = Microsoft.Win32.Registry.GetValue(m_sRegistryPath, "Grab File Name", "stillImage.bmp").ToString();
                grabEachTxt.Text = Microsoft.Win32.Registry.GetValue(m_sRegistryPath, "Still Image Distance", "1").ToString();
                grabNbTxt.Text = Microsoft.Win32.Registry.GetValue(m_sRegistryPath, "Still Image Number", "1").ToString();
                // The cast to int works because UninitializeComponent stores these as integers;
                // the fallback 0 places the window at the top-left corner.
                int X = (int)Microsoft.Win32.Registry.GetValue(m_sRegistryPath, "Window X", 0);
                int Y = (int)Microsoft.Win32.Registry.GetValue(m_sRegistryPath, "Window Y", 0);
                // BoundsSpecified.Location moves the window without resizing it; the form uses a
                // manual start position, so this position is kept.
                this.SetBounds(X, Y, 0, 0, BoundsSpecified.Location);
				m_sOsdImage = Microsoft.Win32.Registry.GetValue(m_sRegistryPath, "OSD Bitmap File Name", "calvavio.bmp").ToString();            
			}
			else
			{
				Microsoft.Win32.Registry.SetValue(m_sRegistryPath,"", "");
			}
			
			// Only configured OSD branches 1 to 4 are offered in the OSD combo, and branch 1
			// becomes its initial text even when it is empty.
			if (m_osd1_branch != "")
			{
				osdBranchcmb.Items.Add(m_osd1_branch);				
			}
			
			if (m_osd2_branch != "")
			{
				osdBranchcmb.Items.Add(m_osd2_branch);
			}
			
			if (m_osd3_branch != "")
			{
				osdBranchcmb.Items.Add(m_osd3_branch);
			}
			
			if (m_osd4_branch != "")
			{
				osdBranchcmb.Items.Add(m_osd4_branch);
			}
			
			osdBranchcmb.Text = m_osd1_branch;

			// Same pattern for up to three grab branches; the combo text starts at grab branch 1.
			if (m_grab1_branch != "")
			{
				grabBranchCmb.Items.Add(m_grab1_branch);
			}
			
			if (m_grab2_branch != "")
			{
				grabBranchCmb.Items.Add(m_grab2_branch);
			}
			
			if (m_grab3_branch != "")
			{
				grabBranchCmb.Items.Add(m_grab3_branch);
			}
			
			grabBranchCmb.Text = m_grab1_branch;

			// The preview checkbox caption shows the configured preview branch and the panel's
			// current size, and previewWindow_SizeChanged keeps it current.
			Previewchk.Text = m_preview1_branch + " (" + previewWindow.Bounds.Width + "x" + previewWindow.Bounds.Height + ")";
			osd1Label.Text = m_osd1_branch + ":";
			osd2Label.Text = m_osd2_branch + ":";
			
			
			// Streamer buttons are disabled only for the exact text "0"; any other hasStreamer
			// value enables them.
			if (m_hasStreamer == "0")
			{
				streamerStartBtn.Enabled = false;
				streamerStopBtn.Enabled = false;
			}
			else
			{
				streamerStartBtn.Enabled = true;
				streamerStopBtn.Enabled = true;
			} 
					
			
			// instantiate a livewire object from the wrapper class
			m_livewire = new LivewireCSharpShell.Livewire();
			
			// The timer stays off unless the profile loads, because every path that fails to
			// initialize returns or skips the enabling line at the end.
			timer.Enabled = false;

			// When the profile file does not exist the library stays uninitialized, and every
			// handler's isInitialized check turns its action into a no-op.
			if ( System.IO.File.Exists(m_sXmlFilename) )
			{
				bool res = m_livewire.initialize(m_sXmlFilename);
				if (!res)
				{					
					MessageBox.Show("Error while Initializing", 
						"Initialisation error", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);	
					// Returning here leaves the library uninitialized and the timer disabled; the
					// form still opens.
					return;
				}
				int iCaptureDetectionOn = 0;
				try
				{
					// The AutoSynch value of the HD input sets the button caption; if the read
					// throws, the designer caption "Auto Detection" remains.
					iCaptureDetectionOn = m_livewire.get_parameterValue("Device\\HD Input", "AutoSynch");
                    if( iCaptureDetectionOn != 0 )
                    {
                        AutoDetectionBtn.Text = "AutoSync On";            
           		    }
                    else
                    {
						AutoDetectionBtn.Text = "AutoSync Off";            
                    }
				}
				catch (Exception)
				{
				}

				// advise for OOB notifications
				m_livewire.advise(this);
				
				// register for interrupt synced notifications
				// it is needed at least by Grab2 and Capture to receive notification from 
				// the library when some events have happend ex
				//		Grab2 is done
				//		Capture is done
				//		Data from hardware is available
				if (m_livewire != null)
					m_iNotificationToken = m_livewire.register_notification(new Notification(this));
					
				// m_lcd is fetched only when hasLCD is "1", while m_OsdHd1 always requests the
				// same named interface; either failure leaves its field null.
				try
				{
					if (m_hasLCD == "1")
					{
						m_lcd = m_livewire.get_OsdControlInterface(m_osd_control_interface);
					}
				}
				catch (Exception)
				{
				}

				try
				{
					m_OsdHd1 = m_livewire.get_OsdControlInterface(m_osd_control_interface);
				}
				catch (Exception)
				{
				}

			
				// Status and detection are read only after the profile is initialized, since both
				// query parameters of the loaded components.
				RefreshStatus();
				PollCameraDetection();
			
				// Selecting the first entry raises SelectedIndexChanged, which sets the OSD
				// checkbox to match whether that branch is already running.
				if (osdBranchcmb.Items.Count > 0)
				{
					osdBranchcmb.SelectedIndex = 0;
				}
				timer.Enabled = true;
			}
		}

		/// <summary>
		/// UninitializeComponent runs before the base disposal because it reads text boxes and the
		/// window bounds to save them, and it tears the library down.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// This runs on every Dispose call, whatever the value of disposing.
			UninitializeComponent();
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.osd1Label = new System.Windows.Forms.ToolStripStatusLabel();
            this.streamerLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainPanel = new System.Windows.Forms.TableLayoutPanel();
            this.previewWindow = new System.Windows.Forms.Panel();
            this.MainMenuTab = new System.Windows.Forms.TabControl();
            this.SettingsTab = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.AutoDetectionBtn = new System.Windows.Forms.Button();
            this.PropertiesBtn = new System.Windows.Forms.Button();
            this.xmlBrowseBtn = new System.Windows.Forms.Button();
            this.Previewchk = new System.Windows.Forms.CheckBox();
            this.CaptureTab = new System.Windows.Forms.TabPage();
            this.captureBrowseBtn = new System.Windows.Forms.Button();
            this.captureFilenameTxt = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.captureStopBtn = new System.Windows.Forms.Button();
            this.captureResumeBtn = new System.Windows.Forms.Button();
            this.captureSplitBtn = new System.Windows.Forms.Button();
            this.capturePauseBtn = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.captureDurationTxt = new System.Windows.Forms.TextBox();
            this.captureSegmentTxt = new System.Windows.Forms.TextBox();
            this.captureStartBtn = new System.Windows.Forms.Button();
            this.GrabTab = new System.Windows.Forms.TabPage();
            this.grabBrowseBtn = new System.Windows.Forms.Button();
            this.grabFilenameTxt = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.grabStopBtn = new System.Windows.Forms.Button();
            this.grabEachTxt = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.grabNbTxt = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.grabBtn = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.grabBranchCmb = new System.Windows.Forms.ComboBox();
            this.OSDTab = new System.Windows.Forms.TabPage();
            this.OsdPanscanBtn = new System.Windows.Forms.Button();
            this.UpdateDropDownBtn = new System.Windows.Forms.Button();
            this.xPositionTxt = new System.Windows.Forms.TextBox();
            this.yPositionTxt = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.OsdXTxt = new System.Windows.Forms.TextBox();
            this.OsdYTxt = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.LiveOSDTriggerTimerBtn = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.LiveOsdTxt = new System.Windows.Forms.TextBox();
            this.osdLoadTextBtn = new System.Windows.Forms.Button();
            this.osdTextTxt = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.OsdAlphaTxt = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.OsdBgdAlphaTxt = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.OsdBoldChk = new System.Windows.Forms.CheckBox();
            this.OsdFontSizeTxt = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.OsdFontTxt = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.BackgroundColorBtn = new System.Windows.Forms.Button();
            this.TextColorBtn = new System.Windows.Forms.Button();
            this.OsdItalicChk = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.osdLoadImageBtn = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.osdResetbtn = new System.Windows.Forms.Button();
            this.osdChk = new System.Windows.Forms.CheckBox();
            this.osdBranchcmb = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.camDetectionTab = new System.Windows.Forms.TabPage();
            this.CameraDetectionRefreshBtn = new System.Windows.Forms.Button();
            this.CameraList = new System.Windows.Forms.ListBox();
            this.StreamerTab = new System.Windows.Forms.TabPage();
            this.streamerStopBtn = new System.Windows.Forms.Button();
            this.streamerStartBtn = new System.Windows.Forms.Button();
            this.StatusTab = new System.Windows.Forms.TabPage();
            this.EncodedTcLbl = new System.Windows.Forms.Label();
            this.InputTcLbl = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.AudioLeftLbl = new System.Windows.Forms.Label();
            this.AudioRightLbl = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.AudioBarLeft = new System.Windows.Forms.ProgressBar();
            this.AudioBarRight = new System.Windows.Forms.ProgressBar();
            this.DSPStatusLbl = new System.Windows.Forms.Label();
            this.DeviceStatusLbl = new System.Windows.Forms.Label();
            this.BoardIdLbl = new System.Windows.Forms.Label();
            this.PCIElbl = new System.Windows.Forms.Label();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.captureStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.grabStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.osd1Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.osd2Label = new System.Windows.Forms.ToolStripStatusLabel();
            this.osd2Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.streamerStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.deviceLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.deviceStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.dspLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.dspStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.openXmlFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveOutputFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.saveGrabFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openImageDialog = new System.Windows.Forms.OpenFileDialog();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.AudioMeterTimer = new System.Windows.Forms.Timer(this.components);
            this.LiveOsdTimer = new System.Windows.Forms.Timer(this.components);
            this.mainPanel.SuspendLayout();
            this.MainMenuTab.SuspendLayout();
            this.SettingsTab.SuspendLayout();
            this.CaptureTab.SuspendLayout();
            this.GrabTab.SuspendLayout();
            this.OSDTab.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.camDetectionTab.SuspendLayout();
            this.StreamerTab.SuspendLayout();
            this.StatusTab.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // osd1Label
            // 
            this.osd1Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.osd1Label.Name = "osd1Label";
            this.osd1Label.Size = new System.Drawing.Size(34, 13);
            this.osd1Label.Text = "Osd :";
            // 
            // streamerLabel
            // 
            this.streamerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.streamerLabel.Name = "streamerLabel";
            this.streamerLabel.Size = new System.Drawing.Size(67, 13);
            this.streamerLabel.Text = "Streamer :";
            // 
            // mainPanel
            // 
            this.mainPanel.AutoSize = true;
            this.mainPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainPanel.ColumnCount = 1;
            this.mainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainPanel.Controls.Add(this.previewWindow, 0, 1);
            this.mainPanel.Controls.Add(this.MainMenuTab, 0, 0);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.RowCount = 2;
            this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainPanel.Size = new System.Drawing.Size(615, 495);
            this.mainPanel.TabIndex = 2;
            // 
            // previewWindow
            // 
            this.previewWindow.AccessibleName = "Preview";
            this.previewWindow.AutoSize = true;
            this.previewWindow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.previewWindow.BackColor = System.Drawing.SystemColors.ControlText;
            this.previewWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewWindow.Location = new System.Drawing.Point(3, 137);
            this.previewWindow.MinimumSize = new System.Drawing.Size(100, 75);
            this.previewWindow.Name = "previewWindow";
            this.previewWindow.Size = new System.Drawing.Size(609, 355);
            this.previewWindow.TabIndex = 0;
            this.previewWindow.SizeChanged += new System.EventHandler(this.previewWindow_SizeChanged);
            // 
            // MainMenuTab
            // 
            this.MainMenuTab.Controls.Add(this.SettingsTab);
            this.MainMenuTab.Controls.Add(this.CaptureTab);
            this.MainMenuTab.Controls.Add(this.GrabTab);
            this.MainMenuTab.Controls.Add(this.OSDTab);
            this.MainMenuTab.Controls.Add(this.camDetectionTab);
            this.MainMenuTab.Controls.Add(this.StreamerTab);
            this.MainMenuTab.Controls.Add(this.StatusTab);
            this.MainMenuTab.Location = new System.Drawing.Point(3, 3);
            this.MainMenuTab.Name = "MainMenuTab";
            this.MainMenuTab.SelectedIndex = 0;
            this.MainMenuTab.Size = new System.Drawing.Size(609, 128);
            this.MainMenuTab.TabIndex = 5;
            // 
            // SettingsTab
            // 
            this.SettingsTab.Controls.Add(this.button1);
            this.SettingsTab.Controls.Add(this.AutoDetectionBtn);
            this.SettingsTab.Controls.Add(this.PropertiesBtn);
            this.SettingsTab.Controls.Add(this.xmlBrowseBtn);
            this.SettingsTab.Controls.Add(this.Previewchk);
            this.SettingsTab.Location = new System.Drawing.Point(4, 22);
            this.SettingsTab.Name = "SettingsTab";
            this.SettingsTab.Size = new System.Drawing.Size(601, 102);
            this.SettingsTab.TabIndex = 3;
            this.SettingsTab.Text = "Settings";
            this.SettingsTab.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(521, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Osd Test";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_2);
            // 
            // AutoDetectionBtn
            // 
            this.AutoDetectionBtn.Location = new System.Drawing.Point(124, 9);
            this.AutoDetectionBtn.Name = "AutoDetectionBtn";
            this.AutoDetectionBtn.Size = new System.Drawing.Size(94, 23);
            this.AutoDetectionBtn.TabIndex = 3;
            this.AutoDetectionBtn.Text = "Auto Detection";
            this.AutoDetectionBtn.UseVisualStyleBackColor = true;
            this.AutoDetectionBtn.Click += new System.EventHandler(this.AutoDetection_Click);
            // 
            // PropertiesBtn
            // 
            this.PropertiesBtn.Location = new System.Drawing.Point(42, 9);
            this.PropertiesBtn.Name = "PropertiesBtn";
            this.PropertiesBtn.Size = new System.Drawing.Size(75, 23);
            this.PropertiesBtn.TabIndex = 2;
            this.PropertiesBtn.Text = "Properties";
            this.PropertiesBtn.UseVisualStyleBackColor = true;
            this.PropertiesBtn.Click += new System.EventHandler(this.propertypageButton_Click);
            // 
            // xmlBrowseBtn
            // 
            this.xmlBrowseBtn.Location = new System.Drawing.Point(3, 9);
            this.xmlBrowseBtn.Name = "xmlBrowseBtn";
            this.xmlBrowseBtn.Size = new System.Drawing.Size(33, 24);
            this.xmlBrowseBtn.TabIndex = 1;
            this.xmlBrowseBtn.Text = "...";
            this.xmlBrowseBtn.UseVisualStyleBackColor = true;
            this.xmlBrowseBtn.Click += new System.EventHandler(this.xmlBrowseButton_Click);
            // 
            // Previewchk
            // 
            this.Previewchk.AutoSize = true;
            this.Previewchk.Location = new System.Drawing.Point(224, 13);
            this.Previewchk.Name = "Previewchk";
            this.Previewchk.Size = new System.Drawing.Size(120, 17);
            this.Previewchk.TabIndex = 0;
            this.Previewchk.Text = "Preview (720 x 480)";
            this.Previewchk.UseVisualStyleBackColor = true;
            this.Previewchk.CheckStateChanged += new System.EventHandler(this.Previewchk_CheckedChanged);
            // 
            // CaptureTab
            // 
            this.CaptureTab.Controls.Add(this.captureBrowseBtn);
            this.CaptureTab.Controls.Add(this.captureFilenameTxt);
            this.CaptureTab.Controls.Add(this.label8);
            this.CaptureTab.Controls.Add(this.captureStopBtn);
            this.CaptureTab.Controls.Add(this.captureResumeBtn);
            this.CaptureTab.Controls.Add(this.captureSplitBtn);
            this.CaptureTab.Controls.Add(this.capturePauseBtn);
            this.CaptureTab.Controls.Add(this.label3);
            this.CaptureTab.Controls.Add(this.label2);
            this.CaptureTab.Controls.Add(this.label1);
            this.CaptureTab.Controls.Add(this.captureDurationTxt);
            this.CaptureTab.Controls.Add(this.captureSegmentTxt);
            this.CaptureTab.Controls.Add(this.captureStartBtn);
            this.CaptureTab.Location = new System.Drawing.Point(4, 22);
            this.CaptureTab.Name = "CaptureTab";
            this.CaptureTab.Padding = new System.Windows.Forms.Padding(3);
            this.CaptureTab.Size = new System.Drawing.Size(601, 102);
            this.CaptureTab.TabIndex = 0;
            this.CaptureTab.Text = "Capture";
            this.CaptureTab.UseVisualStyleBackColor = true;
            // 
            // captureBrowseBtn
            // 
            this.captureBrowseBtn.Location = new System.Drawing.Point(515, 31);
            this.captureBrowseBtn.Name = "captureBrowseBtn";
            this.captureBrowseBtn.Size = new System.Drawing.Size(30, 24);
            this.captureBrowseBtn.TabIndex = 12;
            this.captureBrowseBtn.Text = "...";
            this.captureBrowseBtn.UseVisualStyleBackColor = true;
            this.captureBrowseBtn.Click += new System.EventHandler(this.captureBrowseButton_Click);
            // 
            // captureFilenameTxt
            // 
            this.captureFilenameTxt.Location = new System.Drawing.Point(259, 35);
            this.captureFilenameTxt.Name = "captureFilenameTxt";
            this.captureFilenameTxt.Size = new System.Drawing.Size(250, 20);
            this.captureFilenameTxt.TabIndex = 11;
            this.captureFilenameTxt.Text = "d:\\mpegtest\\test.mpg";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(196, 38);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Destination:";
            // 
            // captureStopBtn
            // 
            this.captureStopBtn.Location = new System.Drawing.Point(84, 6);
            this.captureStopBtn.Name = "captureStopBtn";
            this.captureStopBtn.Size = new System.Drawing.Size(75, 23);
            this.captureStopBtn.TabIndex = 9;
            this.captureStopBtn.Text = "Stop";
            this.captureStopBtn.UseVisualStyleBackColor = true;
            this.captureStopBtn.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // captureResumeBtn
            // 
            this.captureResumeBtn.Location = new System.Drawing.Point(249, 6);
            this.captureResumeBtn.Name = "captureResumeBtn";
            this.captureResumeBtn.Size = new System.Drawing.Size(70, 23);
            this.captureResumeBtn.TabIndex = 8;
            this.captureResumeBtn.Text = "Resume";
            this.captureResumeBtn.UseVisualStyleBackColor = true;
            this.captureResumeBtn.Click += new System.EventHandler(this.resumeButton_Click);
            // 
            // captureSplitBtn
            // 
            this.captureSplitBtn.Location = new System.Drawing.Point(325, 6);
            this.captureSplitBtn.Name = "captureSplitBtn";
            this.captureSplitBtn.Size = new System.Drawing.Size(64, 23);
            this.captureSplitBtn.TabIndex = 7;
            this.captureSplitBtn.Text = "Split";
            this.captureSplitBtn.UseVisualStyleBackColor = true;
            this.captureSplitBtn.Click += new System.EventHandler(this.captureSplitButton_Click);
            // 
            // capturePauseBtn
            // 
            this.capturePauseBtn.Location = new System.Drawing.Point(168, 6);
            this.capturePauseBtn.Name = "capturePauseBtn";
            this.capturePauseBtn.Size = new System.Drawing.Size(75, 23);
            this.capturePauseBtn.TabIndex = 6;
            this.capturePauseBtn.Text = "Pause";
            this.capturePauseBtn.UseVisualStyleBackColor = true;
            this.capturePauseBtn.Click += new System.EventHandler(this.pauseButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(164, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Sec";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(86, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "of";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Count:";
            // 
            // captureDurationTxt
            // 
            this.captureDurationTxt.Location = new System.Drawing.Point(108, 35);
            this.captureDurationTxt.Name = "captureDurationTxt";
            this.captureDurationTxt.Size = new System.Drawing.Size(51, 20);
            this.captureDurationTxt.TabIndex = 2;
            this.captureDurationTxt.Text = "0";
            this.captureDurationTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // captureSegmentTxt
            // 
            this.captureSegmentTxt.Location = new System.Drawing.Point(46, 35);
            this.captureSegmentTxt.Name = "captureSegmentTxt";
            this.captureSegmentTxt.Size = new System.Drawing.Size(34, 20);
            this.captureSegmentTxt.TabIndex = 1;
            this.captureSegmentTxt.Text = "1";
            this.captureSegmentTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // captureStartBtn
            // 
            this.captureStartBtn.Location = new System.Drawing.Point(3, 6);
            this.captureStartBtn.Name = "captureStartBtn";
            this.captureStartBtn.Size = new System.Drawing.Size(75, 23);
            this.captureStartBtn.TabIndex = 0;
            this.captureStartBtn.Text = "Start";
            this.captureStartBtn.UseVisualStyleBackColor = true;
            this.captureStartBtn.Click += new System.EventHandler(this.startButton_Click);
            // 
            // GrabTab
            // 
            this.GrabTab.Controls.Add(this.grabBrowseBtn);
            this.GrabTab.Controls.Add(this.grabFilenameTxt);
            this.GrabTab.Controls.Add(this.label7);
            this.GrabTab.Controls.Add(this.grabStopBtn);
            this.GrabTab.Controls.Add(this.grabEachTxt);
            this.GrabTab.Controls.Add(this.label6);
            this.GrabTab.Controls.Add(this.grabNbTxt);
            this.GrabTab.Controls.Add(this.label5);
            this.GrabTab.Controls.Add(this.grabBtn);
            this.GrabTab.Controls.Add(this.label4);
            this.GrabTab.Controls.Add(this.grabBranchCmb);
            this.GrabTab.Location = new System.Drawing.Point(4, 22);
            this.GrabTab.Name = "GrabTab";
            this.GrabTab.Padding = new System.Windows.Forms.Padding(3);
            this.GrabTab.Size = new System.Drawing.Size(601, 102);
            this.GrabTab.TabIndex = 1;
            this.GrabTab.Text = "Grab";
            this.GrabTab.UseVisualStyleBackColor = true;
            // 
            // grabBrowseBtn
            // 
            this.grabBrowseBtn.Location = new System.Drawing.Point(397, 35);
            this.grabBrowseBtn.Name = "grabBrowseBtn";
            this.grabBrowseBtn.Size = new System.Drawing.Size(31, 23);
            this.grabBrowseBtn.TabIndex = 10;
            this.grabBrowseBtn.Text = "...";
            this.grabBrowseBtn.UseVisualStyleBackColor = true;
            this.grabBrowseBtn.Click += new System.EventHandler(this.grabBrowseButton_Click);
            // 
            // grabFilenameTxt
            // 
            this.grabFilenameTxt.Location = new System.Drawing.Point(154, 37);
            this.grabFilenameTxt.Name = "grabFilenameTxt";
            this.grabFilenameTxt.Size = new System.Drawing.Size(237, 20);
            this.grabFilenameTxt.TabIndex = 9;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(85, 40);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(63, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Destination:";
            // 
            // grabStopBtn
            // 
            this.grabStopBtn.Location = new System.Drawing.Point(3, 35);
            this.grabStopBtn.Name = "grabStopBtn";
            this.grabStopBtn.Size = new System.Drawing.Size(75, 23);
            this.grabStopBtn.TabIndex = 7;
            this.grabStopBtn.Text = "Stop";
            this.grabStopBtn.UseVisualStyleBackColor = true;
            this.grabStopBtn.Click += new System.EventHandler(this.grabStopButton_Click);
            // 
            // grabEachTxt
            // 
            this.grabEachTxt.Location = new System.Drawing.Point(446, 11);
            this.grabEachTxt.Name = "grabEachTxt";
            this.grabEachTxt.Size = new System.Drawing.Size(69, 20);
            this.grabEachTxt.TabIndex = 6;
            this.grabEachTxt.Text = "0";
            this.grabEachTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(407, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "every";
            // 
            // grabNbTxt
            // 
            this.grabNbTxt.Location = new System.Drawing.Point(348, 12);
            this.grabNbTxt.Name = "grabNbTxt";
            this.grabNbTxt.Size = new System.Drawing.Size(53, 20);
            this.grabNbTxt.TabIndex = 4;
            this.grabNbTxt.Text = "1";
            this.grabNbTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(307, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Count";
            // 
            // grabBtn
            // 
            this.grabBtn.Location = new System.Drawing.Point(3, 6);
            this.grabBtn.Name = "grabBtn";
            this.grabBtn.Size = new System.Drawing.Size(75, 23);
            this.grabBtn.TabIndex = 2;
            this.grabBtn.Text = "Start";
            this.grabBtn.UseVisualStyleBackColor = true;
            this.grabBtn.Click += new System.EventHandler(this.grabButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(91, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Channel";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grabBranchCmb
            // 
            this.grabBranchCmb.FormattingEnabled = true;
            this.grabBranchCmb.Location = new System.Drawing.Point(143, 8);
            this.grabBranchCmb.Name = "grabBranchCmb";
            this.grabBranchCmb.Size = new System.Drawing.Size(156, 21);
            this.grabBranchCmb.TabIndex = 0;
            // 
            // OSDTab
            // 
            this.OSDTab.Controls.Add(this.OsdPanscanBtn);
            this.OSDTab.Controls.Add(this.UpdateDropDownBtn);
            this.OSDTab.Controls.Add(this.xPositionTxt);
            this.OSDTab.Controls.Add(this.yPositionTxt);
            this.OSDTab.Controls.Add(this.label14);
            this.OSDTab.Controls.Add(this.label15);
            this.OSDTab.Controls.Add(this.OsdXTxt);
            this.OSDTab.Controls.Add(this.OsdYTxt);
            this.OSDTab.Controls.Add(this.groupBox1);
            this.OSDTab.Controls.Add(this.label16);
            this.OSDTab.Controls.Add(this.osdLoadImageBtn);
            this.OSDTab.Controls.Add(this.label17);
            this.OSDTab.Controls.Add(this.osdResetbtn);
            this.OSDTab.Controls.Add(this.osdChk);
            this.OSDTab.Controls.Add(this.osdBranchcmb);
            this.OSDTab.Controls.Add(this.label9);
            this.OSDTab.Location = new System.Drawing.Point(4, 22);
            this.OSDTab.Name = "OSDTab";
            this.OSDTab.Size = new System.Drawing.Size(601, 102);
            this.OSDTab.TabIndex = 2;
            this.OSDTab.Text = "OSD";
            this.OSDTab.UseVisualStyleBackColor = true;
            // 
            // OsdPanscanBtn
            // 
            this.OsdPanscanBtn.Location = new System.Drawing.Point(438, 9);
            this.OsdPanscanBtn.Name = "OsdPanscanBtn";
            this.OsdPanscanBtn.Size = new System.Drawing.Size(64, 23);
            this.OsdPanscanBtn.TabIndex = 29;
            this.OsdPanscanBtn.Text = "Pan scan\r\n";
            this.OsdPanscanBtn.UseVisualStyleBackColor = true;
            this.OsdPanscanBtn.Click += new System.EventHandler(this.OsdPanscanBtn_Click);
            // 
            // UpdateDropDownBtn
            // 
            this.UpdateDropDownBtn.Location = new System.Drawing.Point(306, 10);
            this.UpdateDropDownBtn.Name = "UpdateDropDownBtn";
            this.UpdateDropDownBtn.Size = new System.Drawing.Size(61, 23);
            this.UpdateDropDownBtn.TabIndex = 24;
            this.UpdateDropDownBtn.Text = "Update";
            this.UpdateDropDownBtn.UseVisualStyleBackColor = true;
            this.UpdateDropDownBtn.Click += new System.EventHandler(this.UpdateDropDownButton_Click);
            // 
            // xPositionTxt
            // 
            this.xPositionTxt.Location = new System.Drawing.Point(562, 3);
            this.xPositionTxt.Name = "xPositionTxt";
            this.xPositionTxt.Size = new System.Drawing.Size(32, 20);
            this.xPositionTxt.TabIndex = 27;
            this.xPositionTxt.Text = "0";
            this.xPositionTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // yPositionTxt
            // 
            this.yPositionTxt.Location = new System.Drawing.Point(562, 22);
            this.yPositionTxt.Name = "yPositionTxt";
            this.yPositionTxt.Size = new System.Drawing.Size(32, 20);
            this.yPositionTxt.TabIndex = 28;
            this.yPositionTxt.Text = "0";
            this.yPositionTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(508, 6);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 13);
            this.label14.TabIndex = 25;
            this.label14.Text = "Offset X:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(508, 25);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(48, 13);
            this.label15.TabIndex = 26;
            this.label15.Text = "Offset Y:";
            // 
            // OsdXTxt
            // 
            this.OsdXTxt.Location = new System.Drawing.Point(396, 2);
            this.OsdXTxt.Name = "OsdXTxt";
            this.OsdXTxt.Size = new System.Drawing.Size(36, 20);
            this.OsdXTxt.TabIndex = 26;
            this.OsdXTxt.Text = "0";
            this.OsdXTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // OsdYTxt
            // 
            this.OsdYTxt.Location = new System.Drawing.Point(396, 22);
            this.OsdYTxt.Name = "OsdYTxt";
            this.OsdYTxt.Size = new System.Drawing.Size(36, 20);
            this.OsdYTxt.TabIndex = 27;
            this.OsdYTxt.Text = "0";
            this.OsdYTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.LiveOSDTriggerTimerBtn);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.LiveOsdTxt);
            this.groupBox1.Controls.Add(this.osdLoadTextBtn);
            this.groupBox1.Controls.Add(this.osdTextTxt);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.OsdAlphaTxt);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.OsdBgdAlphaTxt);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.OsdBoldChk);
            this.groupBox1.Controls.Add(this.OsdFontSizeTxt);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.OsdFontTxt);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.BackgroundColorBtn);
            this.groupBox1.Controls.Add(this.TextColorBtn);
            this.groupBox1.Controls.Add(this.OsdItalicChk);
            this.groupBox1.Location = new System.Drawing.Point(0, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(594, 63);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "OSD Text";
            // 
            // LiveOSDTriggerTimerBtn
            // 
            this.LiveOSDTriggerTimerBtn.Location = new System.Drawing.Point(467, 37);
            this.LiveOSDTriggerTimerBtn.Name = "LiveOSDTriggerTimerBtn";
            this.LiveOSDTriggerTimerBtn.Size = new System.Drawing.Size(119, 21);
            this.LiveOSDTriggerTimerBtn.TabIndex = 32;
            this.LiveOSDTriggerTimerBtn.Text = "Toggle OSD Test";
            this.LiveOSDTriggerTimerBtn.UseVisualStyleBackColor = true;
            this.LiveOSDTriggerTimerBtn.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(318, 39);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(76, 13);
            this.label20.TabIndex = 31;
            this.label20.Text = "Live Osd Text:";
            // 
            // LiveOsdTxt
            // 
            this.LiveOsdTxt.Location = new System.Drawing.Point(400, 37);
            this.LiveOsdTxt.Name = "LiveOsdTxt";
            this.LiveOsdTxt.Size = new System.Drawing.Size(20, 20);
            this.LiveOsdTxt.TabIndex = 30;
            this.LiveOsdTxt.TextChanged += new System.EventHandler(this.LiveOsdTxt_TextChanged);
            this.LiveOsdTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LiveOsdTxt_KeyPress);
            // 
            // osdLoadTextBtn
            // 
            this.osdLoadTextBtn.Location = new System.Drawing.Point(467, 13);
            this.osdLoadTextBtn.Name = "osdLoadTextBtn";
            this.osdLoadTextBtn.Size = new System.Drawing.Size(119, 23);
            this.osdLoadTextBtn.TabIndex = 6;
            this.osdLoadTextBtn.Text = "Load Text";
            this.osdLoadTextBtn.UseVisualStyleBackColor = true;
            this.osdLoadTextBtn.Click += new System.EventHandler(this.osdLoadText_Click);
            // 
            // osdTextTxt
            // 
            this.osdTextTxt.BackColor = System.Drawing.Color.Black;
            this.osdTextTxt.ForeColor = System.Drawing.Color.White;
            this.osdTextTxt.Location = new System.Drawing.Point(377, 13);
            this.osdTextTxt.Name = "osdTextTxt";
            this.osdTextTxt.Size = new System.Drawing.Size(84, 20);
            this.osdTextTxt.TabIndex = 18;
            this.osdTextTxt.Text = "<Text to insert>";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(319, 16);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(48, 13);
            this.label13.TabIndex = 17;
            this.label13.Text = "Preview:";
            // 
            // OsdAlphaTxt
            // 
            this.OsdAlphaTxt.Location = new System.Drawing.Point(231, 17);
            this.OsdAlphaTxt.Name = "OsdAlphaTxt";
            this.OsdAlphaTxt.Size = new System.Drawing.Size(28, 20);
            this.OsdAlphaTxt.TabIndex = 29;
            this.OsdAlphaTxt.Text = "255";
            this.OsdAlphaTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(174, 21);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(52, 13);
            this.label18.TabIndex = 28;
            this.label18.Text = "Txt Alpha";
            // 
            // OsdBgdAlphaTxt
            // 
            this.OsdBgdAlphaTxt.Location = new System.Drawing.Point(231, 37);
            this.OsdBgdAlphaTxt.Name = "OsdBgdAlphaTxt";
            this.OsdBgdAlphaTxt.Size = new System.Drawing.Size(28, 20);
            this.OsdBgdAlphaTxt.TabIndex = 16;
            this.OsdBgdAlphaTxt.Text = "255";
            this.OsdBgdAlphaTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(174, 40);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 13);
            this.label12.TabIndex = 15;
            this.label12.Text = "Bgd Alpha";
            // 
            // OsdBoldChk
            // 
            this.OsdBoldChk.AutoSize = true;
            this.OsdBoldChk.Location = new System.Drawing.Point(265, 39);
            this.OsdBoldChk.Name = "OsdBoldChk";
            this.OsdBoldChk.Size = new System.Drawing.Size(47, 17);
            this.OsdBoldChk.TabIndex = 13;
            this.OsdBoldChk.Text = "Bold";
            this.OsdBoldChk.UseVisualStyleBackColor = true;
            // 
            // OsdFontSizeTxt
            // 
            this.OsdFontSizeTxt.Location = new System.Drawing.Point(118, 37);
            this.OsdFontSizeTxt.Name = "OsdFontSizeTxt";
            this.OsdFontSizeTxt.Size = new System.Drawing.Size(33, 20);
            this.OsdFontSizeTxt.TabIndex = 12;
            this.OsdFontSizeTxt.Text = "20";
            this.OsdFontSizeTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(82, 40);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(30, 13);
            this.label11.TabIndex = 11;
            this.label11.Text = "Size:";
            // 
            // OsdFontTxt
            // 
            this.OsdFontTxt.Location = new System.Drawing.Point(119, 14);
            this.OsdFontTxt.Name = "OsdFontTxt";
            this.OsdFontTxt.Size = new System.Drawing.Size(48, 20);
            this.OsdFontTxt.TabIndex = 10;
            this.OsdFontTxt.Text = "Arial";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(82, 17);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(31, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "Font:";
            // 
            // BackgroundColorBtn
            // 
            this.BackgroundColorBtn.Location = new System.Drawing.Point(6, 36);
            this.BackgroundColorBtn.Name = "BackgroundColorBtn";
            this.BackgroundColorBtn.Size = new System.Drawing.Size(67, 23);
            this.BackgroundColorBtn.TabIndex = 8;
            this.BackgroundColorBtn.Text = "Bgd Color";
            this.BackgroundColorBtn.UseVisualStyleBackColor = true;
            this.BackgroundColorBtn.Click += new System.EventHandler(this.osdBgdColorButton_Click);
            // 
            // TextColorBtn
            // 
            this.TextColorBtn.Location = new System.Drawing.Point(6, 13);
            this.TextColorBtn.Name = "TextColorBtn";
            this.TextColorBtn.Size = new System.Drawing.Size(67, 23);
            this.TextColorBtn.TabIndex = 7;
            this.TextColorBtn.Text = "Text Color";
            this.TextColorBtn.UseVisualStyleBackColor = true;
            this.TextColorBtn.Click += new System.EventHandler(this.osdTextColorButton_Click);
            // 
            // OsdItalicChk
            // 
            this.OsdItalicChk.AutoSize = true;
            this.OsdItalicChk.Location = new System.Drawing.Point(265, 19);
            this.OsdItalicChk.Name = "OsdItalicChk";
            this.OsdItalicChk.Size = new System.Drawing.Size(48, 17);
            this.OsdItalicChk.TabIndex = 14;
            this.OsdItalicChk.Text = "Italic";
            this.OsdItalicChk.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(373, 6);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(17, 13);
            this.label16.TabIndex = 24;
            this.label16.Text = "X:";
            // 
            // osdLoadImageBtn
            // 
            this.osdLoadImageBtn.Location = new System.Drawing.Point(231, 10);
            this.osdLoadImageBtn.Name = "osdLoadImageBtn";
            this.osdLoadImageBtn.Size = new System.Drawing.Size(72, 23);
            this.osdLoadImageBtn.TabIndex = 4;
            this.osdLoadImageBtn.Text = "Load Image";
            this.osdLoadImageBtn.UseVisualStyleBackColor = true;
            this.osdLoadImageBtn.Click += new System.EventHandler(this.osdLoadImageButton_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(373, 25);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(17, 13);
            this.label17.TabIndex = 25;
            this.label17.Text = "Y:";
            // 
            // osdResetbtn
            // 
            this.osdResetbtn.Location = new System.Drawing.Point(175, 10);
            this.osdResetbtn.Name = "osdResetbtn";
            this.osdResetbtn.Size = new System.Drawing.Size(51, 23);
            this.osdResetbtn.TabIndex = 3;
            this.osdResetbtn.Text = "Reset";
            this.osdResetbtn.UseVisualStyleBackColor = true;
            this.osdResetbtn.Click += new System.EventHandler(this.osdResetbutton_Click);
            // 
            // osdChk
            // 
            this.osdChk.AutoSize = true;
            this.osdChk.Location = new System.Drawing.Point(133, 16);
            this.osdChk.Name = "osdChk";
            this.osdChk.Size = new System.Drawing.Size(40, 17);
            this.osdChk.TabIndex = 2;
            this.osdChk.Text = "On";
            this.osdChk.UseVisualStyleBackColor = true;
            this.osdChk.CheckStateChanged += new System.EventHandler(this.osdCheckBox_CheckedChanged);
            this.osdChk.CheckedChanged += new System.EventHandler(this.osdChk_CheckedChanged);
            // 
            // osdBranchcmb
            // 
            this.osdBranchcmb.FormattingEnabled = true;
            this.osdBranchcmb.Location = new System.Drawing.Point(58, 12);
            this.osdBranchcmb.Name = "osdBranchcmb";
            this.osdBranchcmb.Size = new System.Drawing.Size(69, 21);
            this.osdBranchcmb.TabIndex = 1;
            this.osdBranchcmb.SelectedIndexChanged += new System.EventHandler(this.osdBranchcomboBox_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 15);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(49, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Channel:";
            // 
            // camDetectionTab
            // 
            this.camDetectionTab.Controls.Add(this.CameraDetectionRefreshBtn);
            this.camDetectionTab.Controls.Add(this.CameraList);
            this.camDetectionTab.Location = new System.Drawing.Point(4, 22);
            this.camDetectionTab.Name = "camDetectionTab";
            this.camDetectionTab.Size = new System.Drawing.Size(601, 102);
            this.camDetectionTab.TabIndex = 5;
            this.camDetectionTab.Text = "Camera Detection";
            this.camDetectionTab.UseVisualStyleBackColor = true;
            // 
            // CameraDetectionRefreshBtn
            // 
            this.CameraDetectionRefreshBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.CameraDetectionRefreshBtn.Location = new System.Drawing.Point(0, 69);
            this.CameraDetectionRefreshBtn.Name = "CameraDetectionRefreshBtn";
            this.CameraDetectionRefreshBtn.Size = new System.Drawing.Size(601, 23);
            this.CameraDetectionRefreshBtn.TabIndex = 1;
            this.CameraDetectionRefreshBtn.Text = "Refresh";
            this.CameraDetectionRefreshBtn.UseVisualStyleBackColor = true;
            this.CameraDetectionRefreshBtn.Click += new System.EventHandler(this.CameraDetectionRefreshBtn_Click);
            // 
            // CameraList
            // 
            this.CameraList.Dock = System.Windows.Forms.DockStyle.Top;
            this.CameraList.FormattingEnabled = true;
            this.CameraList.Location = new System.Drawing.Point(0, 0);
            this.CameraList.Name = "CameraList";
            this.CameraList.Size = new System.Drawing.Size(601, 69);
            this.CameraList.TabIndex = 0;
            // 
            // StreamerTab
            // 
            this.StreamerTab.Controls.Add(this.streamerStopBtn);
            this.StreamerTab.Controls.Add(this.streamerStartBtn);
            this.StreamerTab.Location = new System.Drawing.Point(4, 22);
            this.StreamerTab.Name = "StreamerTab";
            this.StreamerTab.Size = new System.Drawing.Size(601, 102);
            this.StreamerTab.TabIndex = 7;
            this.StreamerTab.Text = "Streamer";
            this.StreamerTab.UseVisualStyleBackColor = true;
            // 
            // streamerStopBtn
            // 
            this.streamerStopBtn.Location = new System.Drawing.Point(78, 14);
            this.streamerStopBtn.Name = "streamerStopBtn";
            this.streamerStopBtn.Size = new System.Drawing.Size(57, 24);
            this.streamerStopBtn.TabIndex = 1;
            this.streamerStopBtn.Text = "Stop";
            this.streamerStopBtn.UseVisualStyleBackColor = true;
            this.streamerStopBtn.Click += new System.EventHandler(this.streamerStopButton_Click);
            // 
            // streamerStartBtn
            // 
            this.streamerStartBtn.Location = new System.Drawing.Point(15, 14);
            this.streamerStartBtn.Name = "streamerStartBtn";
            this.streamerStartBtn.Size = new System.Drawing.Size(57, 24);
            this.streamerStartBtn.TabIndex = 0;
            this.streamerStartBtn.Text = "Start";
            this.streamerStartBtn.UseVisualStyleBackColor = true;
            this.streamerStartBtn.Click += new System.EventHandler(this.streamerStartButton_Click);
            // 
            // StatusTab
            // 
            this.StatusTab.Controls.Add(this.EncodedTcLbl);
            this.StatusTab.Controls.Add(this.InputTcLbl);
            this.StatusTab.Controls.Add(this.label22);
            this.StatusTab.Controls.Add(this.label21);
            this.StatusTab.Controls.Add(this.AudioLeftLbl);
            this.StatusTab.Controls.Add(this.AudioRightLbl);
            this.StatusTab.Controls.Add(this.label19);
            this.StatusTab.Controls.Add(this.AudioBarLeft);
            this.StatusTab.Controls.Add(this.AudioBarRight);
            this.StatusTab.Controls.Add(this.DSPStatusLbl);
            this.StatusTab.Controls.Add(this.DeviceStatusLbl);
            this.StatusTab.Controls.Add(this.BoardIdLbl);
            this.StatusTab.Controls.Add(this.PCIElbl);
            this.StatusTab.Location = new System.Drawing.Point(4, 22);
            this.StatusTab.Name = "StatusTab";
            this.StatusTab.Size = new System.Drawing.Size(601, 102);
            this.StatusTab.TabIndex = 6;
            this.StatusTab.Text = "Status";
            this.StatusTab.UseVisualStyleBackColor = true;
            // 
            // EncodedTcLbl
            // 
            this.EncodedTcLbl.AutoSize = true;
            this.EncodedTcLbl.Location = new System.Drawing.Point(456, 69);
            this.EncodedTcLbl.Name = "EncodedTcLbl";
            this.EncodedTcLbl.Size = new System.Drawing.Size(64, 13);
            this.EncodedTcLbl.TabIndex = 12;
            this.EncodedTcLbl.Text = "00:00:00.00";
            // 
            // InputTcLbl
            // 
            this.InputTcLbl.AutoSize = true;
            this.InputTcLbl.Location = new System.Drawing.Point(456, 50);
            this.InputTcLbl.Name = "InputTcLbl";
            this.InputTcLbl.Size = new System.Drawing.Size(64, 13);
            this.InputTcLbl.TabIndex = 11;
            this.InputTcLbl.Text = "00:00:00.00";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(351, 69);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(104, 13);
            this.label22.TabIndex = 10;
            this.label22.Text = "Encoded TimeCode:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(351, 50);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(85, 13);
            this.label21.TabIndex = 9;
            this.label21.Text = "Input TimeCode:";
            // 
            // AudioLeftLbl
            // 
            this.AudioLeftLbl.AutoSize = true;
            this.AudioLeftLbl.Location = new System.Drawing.Point(238, 66);
            this.AudioLeftLbl.Name = "AudioLeftLbl";
            this.AudioLeftLbl.Size = new System.Drawing.Size(61, 13);
            this.AudioLeftLbl.TabIndex = 8;
            this.AudioLeftLbl.Text = "Left(0 dBfs)";
            this.AudioLeftLbl.Click += new System.EventHandler(this.label21_Click);
            // 
            // AudioRightLbl
            // 
            this.AudioRightLbl.AutoSize = true;
            this.AudioRightLbl.Location = new System.Drawing.Point(238, 50);
            this.AudioRightLbl.Name = "AudioRightLbl";
            this.AudioRightLbl.Size = new System.Drawing.Size(68, 13);
            this.AudioRightLbl.TabIndex = 7;
            this.AudioRightLbl.Text = "Rigth(0 dBfs)";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 50);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(63, 13);
            this.label19.TabIndex = 6;
            this.label19.Text = "Audio Level\r\n";
            // 
            // AudioBarLeft
            // 
            this.AudioBarLeft.Location = new System.Drawing.Point(77, 66);
            this.AudioBarLeft.Maximum = 90;
            this.AudioBarLeft.Name = "AudioBarLeft";
            this.AudioBarLeft.Size = new System.Drawing.Size(155, 11);
            this.AudioBarLeft.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.AudioBarLeft.TabIndex = 5;
            this.AudioBarLeft.Click += new System.EventHandler(this.progressBar2_Click);
            // 
            // AudioBarRight
            // 
            this.AudioBarRight.Location = new System.Drawing.Point(77, 50);
            this.AudioBarRight.Maximum = 90;
            this.AudioBarRight.Name = "AudioBarRight";
            this.AudioBarRight.Size = new System.Drawing.Size(155, 11);
            this.AudioBarRight.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.AudioBarRight.TabIndex = 4;
            // 
            // DSPStatusLbl
            // 
            this.DSPStatusLbl.AutoSize = true;
            this.DSPStatusLbl.Location = new System.Drawing.Point(104, 24);
            this.DSPStatusLbl.Name = "DSPStatusLbl";
            this.DSPStatusLbl.Size = new System.Drawing.Size(62, 13);
            this.DSPStatusLbl.TabIndex = 3;
            this.DSPStatusLbl.Text = "Dsp Status:";
            // 
            // DeviceStatusLbl
            // 
            this.DeviceStatusLbl.AutoSize = true;
            this.DeviceStatusLbl.Location = new System.Drawing.Point(104, 11);
            this.DeviceStatusLbl.Name = "DeviceStatusLbl";
            this.DeviceStatusLbl.Size = new System.Drawing.Size(77, 13);
            this.DeviceStatusLbl.TabIndex = 2;
            this.DeviceStatusLbl.Text = "Device Status:";
            // 
            // BoardIdLbl
            // 
            this.BoardIdLbl.AutoSize = true;
            this.BoardIdLbl.Location = new System.Drawing.Point(8, 24);
            this.BoardIdLbl.Name = "BoardIdLbl";
            this.BoardIdLbl.Size = new System.Drawing.Size(52, 13);
            this.BoardIdLbl.TabIndex = 1;
            this.BoardIdLbl.Text = "Board ID:";
            // 
            // PCIElbl
            // 
            this.PCIElbl.AutoSize = true;
            this.PCIElbl.Location = new System.Drawing.Point(8, 11);
            this.PCIElbl.Name = "PCIElbl";
            this.PCIElbl.Size = new System.Drawing.Size(34, 13);
            this.PCIElbl.TabIndex = 0;
            this.PCIElbl.Text = "PCIE:";
            // 
            // statusStrip
            // 
            this.statusStrip.AutoSize = false;
            this.statusStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripStatusLabel() {Name="toolStripStatusLabel1",Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold),Size = new System.Drawing.Size(58, 13),Text="Capture :"},
            this.captureStatus,

            new System.Windows.Forms.ToolStripStatusLabel(){Name="toolStripStatusLabel2",Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold),Size = new System.Drawing.Size(40, 13),Text="Grab :"},
            this.grabStatus,
            
            this.osd1Label,
            this.osd1Status,
            
            this.osd2Label,
            this.osd2Status,
            
            this.streamerLabel,
            this.streamerStatus,
            
            this.deviceLabel,
            this.deviceStatus,
            
            this.dspLabel,
            this.dspStatus});
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.statusStrip.Location = new System.Drawing.Point(0, 0);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.statusStrip.Size = new System.Drawing.Size(615, 40);
            this.statusStrip.TabIndex = 3;
            this.statusStrip.Text = "statusStrip";
            // 
            // captureStatus
            // 
            this.captureStatus.Name = "captureStatus";
            this.captureStatus.Size = new System.Drawing.Size(63, 15);
            this.captureStatus.Text = "<capture>";
            // 
            // grabStatus
            // 
            this.grabStatus.Name = "grabStatus";
            this.grabStatus.Size = new System.Drawing.Size(47, 15);
            this.grabStatus.Text = "<grab>";
            // 
            // osd1Status
            // 
            this.osd1Status.Name = "osd1Status";
            this.osd1Status.Size = new System.Drawing.Size(42, 15);
            this.osd1Status.Text = "<osd>";
            // 
            // osd2Label
            // 
            this.osd2Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.osd2Label.Name = "osd2Label";
            this.osd2Label.Size = new System.Drawing.Size(34, 13);
            this.osd2Label.Text = "Osd :";
            // 
            // osd2Status
            // 
            this.osd2Status.Name = "osd2Status";
            this.osd2Status.Size = new System.Drawing.Size(42, 15);
            this.osd2Status.Text = "<osd>";
            // 
            // streamerStatus
            // 
            this.streamerStatus.Name = "streamerStatus";
            this.streamerStatus.Size = new System.Drawing.Size(69, 15);
            this.streamerStatus.Text = "<streamer>";
            // 
            // deviceLabel
            // 
            this.deviceLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceLabel.Name = "deviceLabel";
            this.deviceLabel.Size = new System.Drawing.Size(48, 13);
            this.deviceLabel.Text = "Device:";
            // 
            // deviceStatus
            // 
            this.deviceStatus.Name = "deviceStatus";
            this.deviceStatus.Size = new System.Drawing.Size(54, 15);
            this.deviceStatus.Text = "<status>";
            // 
            // dspLabel
            // 
            this.dspLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspLabel.Name = "dspLabel";
            this.dspLabel.Size = new System.Drawing.Size(31, 13);
            this.dspLabel.Text = "Dsp:";
            // 
            // dspStatus
            // 
            this.dspStatus.Name = "dspStatus";
            this.dspStatus.Size = new System.Drawing.Size(54, 15);
            this.dspStatus.Text = "<status>";
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.mainPanel);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(615, 495);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(615, 560);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // AudioMeterTimer
            // 
            this.AudioMeterTimer.Enabled = true;
            this.AudioMeterTimer.Tick += new System.EventHandler(this.AudioMeterTimer_Tick);
            // 
            // LiveOsdTimer
            // 
            this.LiveOsdTimer.Interval = 1;
            this.LiveOsdTimer.Tick += new System.EventHandler(this.LiveOsdTimer_Tick);
            // 
            // mainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(615, 560);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "mainWindow";
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "C# Sample Application";
            this.Load += new System.EventHandler(this.mainWindow_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mainWindow_FormClosing);
            this.Resize += new System.EventHandler(this.mainWindow_Resize);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.MainMenuTab.ResumeLayout(false);
            this.SettingsTab.ResumeLayout(false);
            this.SettingsTab.PerformLayout();
            this.CaptureTab.ResumeLayout(false);
            this.CaptureTab.PerformLayout();
            this.GrabTab.ResumeLayout(false);
            this.GrabTab.PerformLayout();
            this.OSDTab.ResumeLayout(false);
            this.OSDTab.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.camDetectionTab.ResumeLayout(false);
            this.StreamerTab.ResumeLayout(false);
            this.StatusTab.ResumeLayout(false);
            this.StatusTab.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
        
        // API Imports used for the system menu
        [System.Runtime.InteropServices.DllImport("USER32", EntryPoint = "GetSystemMenu", CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        static extern IntPtr apiGetSystemMenu(IntPtr WindowHandle, int bReset);

        /// <summary>
        /// AppendMenuW adds an item to a menu handle; Flags selects separator or string, NewID is
        /// the command id later seen in WndProc, and Item is the caption.
        /// </summary>
        [DllImport("USER32", EntryPoint = "AppendMenuW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        static extern int apiAppendMenu(IntPtr MenuHandle, int Flags, int NewID, string Item);
        
        /// <summary>
        /// Named menu flags; mfString, mfUnchecked and mfByCommand are all 0, so they are the
        /// implied defaults when combined with others.
        /// </summary>
        public enum ItemFlags : int
        {
            mfUnchecked = 0x0,
            mfString = 0x0,
            mfDisabled = 0x2,
            mfGrayed = 0x1,
            mfChecked = 0x8,
            mfPopup = 0x10,
            mfBarBreak = 0x20,
            mfBreak = 0x40,
            mfByPosition = 0x400,
            mfByCommand = 0x0,
            mfSeparator = 0x800
        }
        
		/// <summary>
		/// 0x0112 is the Windows system-command message; when its WParam equals the id of the
		/// appended "Debug..." item, the library's debug property page opens parented to this
		/// window. base.WndProc is always called, so move, close and other system commands keep
		/// working.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message msg)
		{
            if (msg.Msg == 0x0112)
            {
                if (msg.WParam.ToInt32() == m_debugPropertyPagesId)
                {
                    m_livewire.show_debugPropertyPage(this.Handle);
                }
            }
            base.WndProc(ref msg);
		}
		
		/// <summary>
		/// Entry point for the library's event-log notifications after advise. Only entries of type
		/// 6 are handled; their hrHresult carries a packed event code that is tested against the
		/// categories below in order, and the first match wins, so a code that fits no earlier test
		/// falls through to camera detection.
		/// </summary>
		public void Notify(ref LiveWireLib.VIT_EVENT_LOG_ENTRY vitEntry)
		{
			const int GEN_EVENT_LOG = 6;
			const int VIT_OOB_REMOTE1 = 0x100;
			const int VIT_OOB_REMOTE2 = 0x200;
			// Membrane codes keep the button number in the low 4 bits, so the mask clears them
			// before comparing with the long or short press code.
			const int VIT_OOB_MEMBRANE_MASK = ~0xF;
			const int VIT_OOB_MEMBRANE_LONG = 0x10200;
			const int VIT_OOB_MEMBRANE_SHORT = 0x10000;
			const int VIT_OOB_MEMBRANE_DATA_MASK = 0xF;
			const int VIT_OOB_IRC_MASK = ~0xFF;
			const int VIT_OOB_IRC = 0x400;
			const int VIT_OOB_IRC_DATA_MASK = 0xFF;
			// The top three bits pick a timecode kind: 0xC0000000 for encoded and 0xE0000000 for
			// input, leaving 29 bits for the packed time.
			const int VIT_OOB_QUADMASK = unchecked((int)0xE0000000);
			const int VIT_OOB_TIMECODE_ENCODED = unchecked((int)0xC0000000);
			const int VIT_OOB_TIMECODE_INPUT = unchecked((int)0xE0000000);
			// An audio code has 0x001 in its top 12 bits, the channel in bits 16 to 19 and the
			// sample level in the low 16 bits, against a full scale of 32768.
			const int AUDIO_LEVEL_MASK = unchecked((int)0xFFF00000);
			const int AUDIO_LEVEL = 0x100000;
			const int AUDIO_CHANNEL_MASK = 0xF0000;
			const double AUDIO_MAX_LEVEL = 32768.0;
			// A detection code keeps the input selector in bits 12 to 19 and the detected mode in
			// the low 12 bits.
			const int DETECTION_MASK = 0xFF000;
			const int DETECT_DVI1 = 0x20000;
			const int DETECT_DVI2 = 0x21000;
			const int DETECT_SD1 = 0x23000;
			const int DETECT_SDI1 = 0x24000;
			const int DETECT_SDI2 = 0x25000;
			const int DETECT_SD2 = 0x28000;
			const int DETECTED_INPUT_MASK = 0xFFF;

			if (vitEntry.lType == GEN_EVENT_LOG)	// event log
			{
				int iEvent = vitEntry.hrHresult;

				// The two remote codes are tested by exact equality before the membrane test, so
				// 0x200 is reported as "Remote 2" and not examined further.
				if (iEvent == VIT_OOB_REMOTE1)
				{
					MessageBox.Show("Remote 1");
				}
				else if (iEvent == VIT_OOB_REMOTE2)
				{
					MessageBox.Show("Remote 2");
				}
				else if ((iEvent & VIT_OOB_MEMBRANE_MASK) == VIT_OOB_MEMBRANE_LONG)
				{
					// For example 0x10203 masks to 0x10200, a long press, with button number 3,
					// giving "Membrane: Long 3"; 0x10005 gives "Membrane: Short 5".
					int i = iEvent & VIT_OOB_MEMBRANE_DATA_MASK;
					MessageBox.Show("Membrane: Long " + i);
				}
				else if ((iEvent & VIT_OOB_MEMBRANE_MASK) == VIT_OOB_MEMBRANE_SHORT)
				{
					int i = iEvent & VIT_OOB_MEMBRANE_DATA_MASK;
					MessageBox.Show("Membrane: Short " + i);
				}
				else if ((iEvent & VIT_OOB_IRC_MASK) == VIT_OOB_IRC)
				{
					// For example 0x42A masks to 0x400 and leaves 0x2A, so the box shows "Irc:
					// 42".
					int i = iEvent & VIT_OOB_IRC_DATA_MASK;
					MessageBox.Show("Irc: " + i);
				}
				else if ((iEvent & VIT_OOB_QUADMASK) == VIT_OOB_TIMECODE_ENCODED)
				{
					{
						
						// Minutes come from bits 24 to 28, seconds from 16 to 23, frames from 8 to
						// 15 and the last byte from 0 to 7. For example 0xC5101E07 masks to
						// 0x05101E07 and formats as "05:16:30.07".
						const int timecodeMask = 0x1FFFFFFF;
						int timecode = iEvent & timecodeMask;

						int iMinute = (timecode & 0x1F000000) >> 24;
						int iSecond = (timecode & 0x00FF0000) >> 16;
						int iFrame = (timecode & 0x0000FF00) >> 8;
						int iComponent = (timecode & 0x000000FF) >> 0;
						
						// SetEncodedTC marshals to the UI thread when needed, so this method does
						// not have to run on it.
						SetEncodedTC(iMinute.ToString("D2") + ":" + iSecond.ToString("D2") + ":" + iFrame.ToString("D2") + "." + iComponent.ToString("D2"));

						
					}

					// check for EncoderID in the log string.
					String text = "";
					// The wide-character buffer is copied into a string while skipping zero
					// characters, so padding after the text does not end up in it.
					for (int i = 0; i < vitEntry.wcText.Length; ++i)
					{
						if (vitEntry.wcText[i] != 0)
						{
							text += (char)vitEntry.wcText[i];
						}
					}

					string delim = "(EncoderID:";
					// The encoder id is the text between the last "(EncoderID:" and the last ")",
					// e.g. "...(EncoderID:2)" parses to 2. Any Substring or Parse exception, such
					// as a missing delimiter, is swallowed.
					int iStart = text.LastIndexOf(delim) + delim.Length;
					int iEncoderId;
					try
					{
						iEncoderId = int.Parse(text.Substring(iStart, text.LastIndexOf(")") - iStart));
					}
					catch (Exception)
					{
					}
				}
				else if ((iEvent & VIT_OOB_QUADMASK) == VIT_OOB_TIMECODE_INPUT)
				{
					{
						// Input timecodes use the same bit layout as encoded ones and go to the
						// input timecode label.
						const int timecodeMask = 0x1FFFFFFF;
						int timecode = iEvent & timecodeMask;

						int iMinute = (timecode & 0x1F000000) >> 24;
						int iSecond = (timecode & 0x00FF0000) >> 16;
						int iFrame = (timecode & 0x0000FF00) >> 8;
						int iComponent = (timecode & 0x000000FF) >> 0;
						
						SetInputTC(iMinute.ToString("D2") + ":" + iSecond.ToString("D2") + ":" + iFrame.ToString("D2") + "." + iComponent.ToString("D2"));
					}
				}
                else if ((iEvent & AUDIO_LEVEL_MASK) == AUDIO_LEVEL)
                {
                    // For example 0x00114000 is an audio code with channel 1 and level 0x4000,
                    // which is 16384; 20·log10(16384/32768) is about -6.02, stored as -6.
                    int speakerConfig = (iEvent & AUDIO_CHANNEL_MASK) >> 16;                    
                    int AudioValue = iEvent & 0x0000FFFF;

                    // A zero level would make the logarithm negative infinity, so it is raised to
                    // 1, which gives about -90.3 and is stored as -90, the bottom of the meter.
                    if (AudioValue == 0)
                    {
                        AudioValue = 1;
                    }

                    double Audio = 20*Math.Log10(AudioValue / AUDIO_MAX_LEVEL);
                   
                    // Channel 1 feeds the right meter and channel 2 the left; any other channel
                    // value is ignored. Each write holds the same lock the meter timer takes.
                    if (speakerConfig == 1)
                    {
                        lock (RightAudioLock)
                        {
                            m_AudioLevelRight = (int)Audio;
                        }
                    }
                    else if (speakerConfig == 2)
                    {
                        lock (LeftAudioLock)
                        {
                            m_AudioLevelLeft = (int)Audio;
                        }
                    }
                }
                else
                {
                    
                    // Detection codes store their low 12 bits as the detected mode of one input;
                    // for example 0x24005 masks to 0x24000 (SDI1) and stores mode 5 in
                    // m_lSdi1Camera.
                    bool bReadCapture = false;
					
					if ((iEvent & DETECTION_MASK) == DETECT_DVI1)
					{
						m_lDvi1Camera = (LiveWireLib.VIT_DETECTED_DVI_INPUT)(iEvent & DETECTED_INPUT_MASK);
						bReadCapture = true;
					}
					else if ((iEvent & DETECTION_MASK) == DETECT_DVI2)
					{
						m_lDvi2Camera = (LiveWireLib.VIT_DETECTED_DVI_INPUT)(iEvent & DETECTED_INPUT_MASK);		
						bReadCapture = true;			
					}
					else if ((iEvent & DETECTION_MASK) == DETECT_SDI1)
					{
						m_lSdi1Camera = (LiveWireLib.VIT_DETECTED_DVI_INPUT)(iEvent & DETECTED_INPUT_MASK);
						bReadCapture = true;
					}
					else if ((iEvent & DETECTION_MASK) == DETECT_SDI2)
					{
						m_lSdi2Camera = (LiveWireLib.VIT_DETECTED_DVI_INPUT)(iEvent & DETECTED_INPUT_MASK);		
						bReadCapture = true;			
					}
					else if ((iEvent & DETECTION_MASK) == DETECT_SD1)
					{
						m_lSd1Camera = (LiveWireLib.VIT_DETECTED_DVI_INPUT)(iEvent & DETECTED_INPUT_MASK);
						bReadCapture = true;
					}
					else if ((iEvent & DETECTION_MASK) == DETECT_SD2)
					{
						m_lSd2Camera = (LiveWireLib.VIT_DETECTED_DVI_INPUT)(iEvent & DETECTED_INPUT_MASK);	
						bReadCapture = true;				
					}
					
					// The input frequency is re-read for every event reaching this branch, matched
					// or not; a successful read also forces the list refresh below.
					m_lCameraFreq = -1;
					
					try
					{
						m_lCameraFreq = m_livewire.get_parameterValue(m_CameraDetectionComponent, m_InputFrequencyName);
					}
					catch (Exception)
					{
						m_lCameraFreq = -1;
					}
					
					if (m_lCameraFreq != -1)
					{
						CameraList.Items.Add("Input Frequency: " + m_lCameraFreq + " Hz");
                        bReadCapture = true;
					}
					
					// RefreshCameraDetection redraws from the decoded fields, then
					// PollCameraDetection re-reads all six inputs from the library and redraws the
					// list again.
					if (bReadCapture)
					{
						RefreshCameraDetection();
						PollCameraDetection();
					}
				}
			}
		}

		/// <summary>
		/// Delegate matching SetInputTC so the call can be re-posted to the UI thread.
		/// </summary>
		delegate void SetInputTCCallback(string sData);
		/// <summary>
		/// Notify can run off the UI thread; in that case BeginInvoke queues this same method on
		/// the UI thread without waiting, and that second call takes the else branch and sets the
		/// label.
		/// </summary>
		private void SetInputTC(string sData)
		{
			if (this.InvokeRequired)
			{
				SetInputTCCallback d = new SetInputTCCallback(SetInputTC); 
            	BeginInvoke(d, new object[] { sData });				
			}
			else
			{
				InputTcLbl.Text = sData;
			}
			
		}

		/// <summary>
		/// Same marshaling pattern as SetInputTC, for the encoded timecode label.
		/// </summary>
		delegate void SetEncodedTCCallback(string sData);
		private void SetEncodedTC(string sData)
		{
			if (this.InvokeRequired)
			{
				SetEncodedTCCallback d = new SetEncodedTCCallback(SetEncodedTC); 
            	BeginInvoke(d, new object[] { sData });				
			}
			else
			{
				EncodedTcLbl.Text = sData;
			}
		}

		/// <summary>
		/// Starts the capture 1 branch only from the idle state, after pointing every configured
		/// storage component at a file derived from the destination text box.
		/// </summary>
		private void startButton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{
					if (m_livewire.get_branchState(m_capture1_branch) == VIT_BRANCH_STATE.VIT_BRANCH_IDLE)
					{
						// For gen3 cards, a branch may have several components
						// with storage capabilities.  Record to all of the
						// storage components!
						ArrayList branches = new ArrayList();
						branches.Add(m_capture1_branch);
						
                        // An entry such as "Audio Storage(.mpa)" splits on '(' into "Audio
                        // Storage" and ".mpa)"; trimming ')' and swapping the extension turns
                        // "d:\mpegtest\test.mpg" into "d:\mpegtest\test.mpa". An entry without '('
                        // receives the file name unchanged.
                        for (int i = 0; i < m_capture1_storage.Length; ++i)
						{
							String[] splitStorageName = m_capture1_storage[i].Split('(');
							if (splitStorageName.Length == 1)
							{
								SetFilename(splitStorageName[0], this.captureFilenameTxt.Text);
							}
                            else
							{
							    SetFilename(splitStorageName[0], ChgFilenameExt(this.captureFilenameTxt.Text, splitStorageName[1].TrimEnd(')')));
							}
						}
						
						// Unparseable text keeps the fallbacks: a cell duration of 0 and one
						// segment.
						int iCellDuration = 0;
						
						try
						{
							iCellDuration = int.Parse(captureDurationTxt.Text);
						}
						catch (FormatException)
						{							
						}
						
						
						int iSegmentNumber = 1;
						
						try
						{
							iSegmentNumber = int.Parse(captureSegmentTxt.Text);
						}
						catch (FormatException)
						{							
						}				
						
						// The flag is cleared before start, which passes the notification token
						// and the capture value so the resulting notification can be matched to
						// this request.
						m_bCaptureNotificationDone = false;
						m_livewire.start(m_capture1_branch, iSegmentNumber, iCellDuration, m_iNotificationToken, m_iCaptureNotificationValue);
					}
				}
			}
		}
		
		/// <summary>
		/// Pause, split and stop act only on a running capture branch and resume only on a paused
		/// one; clicks in any other state do nothing.
		/// </summary>
		private void pauseButton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{
					if (m_livewire.get_branchState(m_capture1_branch) == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING)
					{
						m_livewire.pause(m_capture1_branch);
					}
				}
			}
		}

		private void resumeButton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{
					if (m_livewire.get_branchState(m_capture1_branch) == VIT_BRANCH_STATE.VIT_BRANCH_PAUSED)
					{
						m_livewire.resume(m_capture1_branch);
					}
				}
			}
		}
		
		private void captureSplitButton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{
					if (m_livewire.get_branchState(m_capture1_branch) == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING)
					{
						m_livewire.split(m_capture1_branch);
					}
				}
			}
		}

		private void stopButton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{
					if (m_livewire.get_branchState(m_capture1_branch) == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING)
					{
						m_livewire.stop(m_capture1_branch);
					}
				}
			}
		}
		
		/// <summary>
		/// The "*.mp?" filter matches the .mpg, .mpa, .mpv and .mp4 names produced from the storage
		/// list.
		/// </summary>
		private void captureBrowseButton_Click(object sender, System.EventArgs e)
		{
			saveOutputFileDialog.FileName = captureFilenameTxt.Text;
			saveOutputFileDialog.Filter = "Mpeg files (*.mp?)|*.mp?|All files (*.*)|*.*";

			if (saveOutputFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				captureFilenameTxt.Text =  saveOutputFileDialog.FileName;
			}
		}

		
		/// <summary>
		/// Starts a still-image grab on the branch named by the combo text, but only while that
		/// branch is idle.
		/// </summary>
		private void grabButton_Click(object sender, System.EventArgs e)
		{		
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{
					if ( m_livewire.get_branchState(grabBranchCmb.Text) == VIT_BRANCH_STATE.VIT_BRANCH_IDLE )
					{
						// Unparseable text keeps the fallbacks of one image and an interval of 1.
						int iIntervalBetweenStills = 1;
						
						try
						{
							iIntervalBetweenStills = int.Parse(grabEachTxt.Text);
						}
						catch (FormatException)
						{							
						}
						
						int iNumOfImages = 1;
						
						try
						{
							iNumOfImages = int.Parse(grabNbTxt.Text);
						}
						catch (FormatException)
						{							
						}

						// The storage component is found by matching the combo text against the
						// configured grab branches; with no match it stays empty, and its single
						// split part is then an empty component name.
						string grabStorage = "";
						if (grabBranchCmb.Text == m_grab1_branch)
						{
							grabStorage = m_grab1_storage;
						}
						else if  (grabBranchCmb.Text == m_grab2_branch)
						{
							grabStorage = m_grab2_storage;
						}
						else if (grabBranchCmb.Text == m_grab3_branch)
						{
							grabStorage = m_grab3_storage;
						}

						// the path is set again when it or its storage changed
						string grabTarget = grabStorage + "|" + grabFilenameTxt.Text;

						// handles two cases...
						// 1. simple component: the path is set as it is.
						// 2. component(ext): the path is set with its extension replaced by ext.
						String[] splitStorageName = grabStorage.Split('(');
						// A plain storage name gets the file name as typed, through SetFilename.
						// The path is only sent when storage or file name differs from the last
						// grab, so repeated grabs to the same file skip set_path.
						if (splitStorageName.Length == 1)
						{
							if (m_sLastGrabPath != grabTarget)
							{
								m_sLastGrabPath = grabTarget;
								SetFilename(splitStorageName[0], grabFilenameTxt.Text);
							}
						}
						else
						{	// component that has both regular storage and the gen3 file parameter.
							if (m_sLastGrabPath != grabTarget)
							{
								m_sLastGrabPath = grabTarget;
								// "Name(ext)" storage gets the file name with its extension
								// replaced, via set_path called directly rather than through
								// SetFilename.
								m_livewire.set_path(splitStorageName[0], ChgFilenameExt(this.grabFilenameTxt.Text, splitStorageName[1].TrimEnd(')')));
							}
						}

						// grab2 takes an array of branches, here just the selected one, plus the
						// image count, the interval, and the token and grab value used for its
						// notification.
						String[] branches = {grabBranchCmb.Text};
						m_bGrab2NotificationDone = false;
						m_livewire.grab2(branches, iNumOfImages, iIntervalBetweenStills, m_iNotificationToken, m_iGrab2NotificationValue);
					}
				}
			}
		}

		/// <summary>
		/// Stops the selected grab branch only while it is running.
		/// </summary>
		private void grabStopButton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if ( m_livewire.isInitialized() )
				{
					if ( m_livewire.get_branchState(grabBranchCmb.Text) == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING )
					{
						m_livewire.stop(grabBranchCmb.Text);
					}
				}
			}
		}

		/// <summary>
		/// Edits the grab destination only; the next grab sees the changed path and sends it to the
		/// library.
		/// </summary>
		private void grabBrowseButton_Click(object sender, System.EventArgs e)
		{
			saveGrabFileDialog.FileName = grabFilenameTxt.Text;
			saveGrabFileDialog.Filter = "Bmp files (*.bmp)|*.bmp|All files (*.*)|*.*";
			
			if (saveGrabFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				grabFilenameTxt.Text =  saveGrabFileDialog.FileName;
			}
		}

		/// <summary>
		/// The streamer branch is started with no notification arguments, only from idle, and
		/// stopped only while running.
		/// </summary>
		private void streamerStartButton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{
					if ( m_livewire.get_branchState(m_streamer_branch) == VIT_BRANCH_STATE.VIT_BRANCH_IDLE )
					{
						m_livewire.start(m_streamer_branch);
					}
				}
			}
		}

		private void streamerStopButton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{
					if ( m_livewire.get_branchState(m_streamer_branch) == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING )
					{
						m_livewire.stop(m_streamer_branch);
					}
				}
			}
		}

		/// <summary>
		/// Turns the preview on or off to match the preview checkbox, via ManagePreview.
		/// </summary>
		private void previewButton_Click(object sender, System.EventArgs e)
		{
			
			if (Previewchk.Checked)
			{
				ManagePreview(true);			
			}
			else
			{
				ManagePreview(false);
			}				
		}

		/// <summary>
		/// Swaps to another XML profile. The timer is paused during the swap. Unless the dialog is
		/// cancelled, the old library state is dropped: OSD interfaces, cached grab path, advise
		/// and initialization. The new profile is then initialized and the constructor's setup is
		/// repeated.
		/// </summary>
		private void xmlBrowseButton_Click(object sender, System.EventArgs e)
		{
			timer.Enabled = false;
			
			openXmlFileDialog.FileName = m_sXmlFilename;
			openXmlFileDialog.Filter = "Xml files (*.xml)|*.xml|All files (*.*)|*.*";
			
			if (openXmlFileDialog.ShowDialog() == DialogResult.OK)
			{
				m_lcd = null;
				m_OsdHd1 = null;
				// Clearing the cached grab path makes the next grab send its path to the freshly
				// initialized library.
				m_sLastGrabPath = "";
				
				m_livewire.unadvise(this);
				m_livewire.uninitialize(null);
				
				m_sXmlFilename = openXmlFileDialog.FileName; 


				// Initialize the new profile.
				bool res = m_livewire.initialize(m_sXmlFilename);
				// On failure only a message box is shown; the library stays uninitialized, so
				// later handlers do nothing until another profile loads.
				if (!res)
				{
					MessageBox.Show("Error while Initializing", 
						"Initialisation error", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);	
				}
				else
				{
					if (m_livewire.isInitialized())
					{
						// advise for OOB notifications
						m_livewire.advise(this);				
						
						// register for interrupt synced notifications
						m_iNotificationToken = m_livewire.register_notification(new Notification(this));
					
						try
						{
							if (m_hasLCD == "1")
							{
								m_lcd = m_livewire.get_OsdControlInterface(m_osd_control_interface);
							}
						}
						catch (Exception)
						{
						}


						try
						{
                            m_OsdHd1 = m_livewire.get_OsdControlInterface(m_osd_control_interface);
						}
						catch (Exception)
						{
						}
					}
					
					// Status, detection and OSD checkbox state are refreshed for the new profile,
					// as in the constructor.
					RefreshStatus();
					PollCameraDetection();
				
					if (osdBranchcmb.Items.Count > 0)
					{
						osdBranchcmb.SelectedIndex = 0;
					}
				}
			}
			
			// The timer is re-enabled whether the dialog was cancelled, failed or succeeded.
			timer.Enabled = true;
		}

		/// <summary>
		/// Opens the library's modal settings pages, parented to this window.
		/// </summary>
		private void propertypageButton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{										
				if ( m_livewire.isInitialized() )
				{
					// modal property page
					m_livewire.settings(this.Handle);
				}
			}
		}
        
		/// <summary>
		/// Flips the HD input's AutoSynch parameter: a non-zero value is written back as 0 with
		/// caption "AutoSync Off", and 0 becomes 1 with "AutoSync On". Only InvalidCastException is
		/// caught.
		/// </summary>
		private void AutoDetection_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{																                
				if (m_livewire.isInitialized())
				{
					try
					{
						int iCaptureDetectionOn = m_livewire.get_parameterValue("Device\\HD Input", "AutoSynch");
						
                        if( iCaptureDetectionOn != 0 )
                        {
                            iCaptureDetectionOn = 0;
                            AutoDetectionBtn.Text = "AutoSync Off";            
                        }
                        else
                        {
                            iCaptureDetectionOn = 1;
                            AutoDetectionBtn.Text = "AutoSync On";            
                        }
						
						m_livewire.set_parameter("Device\\HD Input", "AutoSynch", iCaptureDetectionOn);
					}
					catch (System.InvalidCastException)
					{
					}
				}
			}
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Starts the OSD branch named in the combo when checked and it is idle, and stops it when
		/// unchecked and it is running.
		/// </summary>
		private void osdCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{
					if (osdChk.CheckState == CheckState.Checked)
					{
						if (m_livewire.get_branchState(osdBranchcmb.Text) == VIT_BRANCH_STATE.VIT_BRANCH_IDLE)
						{
							m_livewire.start(osdBranchcmb.Text);
						}
					}
					else
					{
						if (m_livewire.get_branchState(osdBranchcmb.Text) == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING)
						{
							m_livewire.stop(osdBranchcmb.Text);
						}
					}
				}
			}			
		}

		/// <summary>
		/// Loads the OSD text box contents as overlay text on the OSD component, using the tab's
		/// font, position, alpha and colors, then applies it with update_osd.
		/// </summary>
		private void osdLoadText_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{	
				if (m_livewire.isInitialized())
				{
					try
					{
						// Mode is a bit set: bold is 1 and italic 2, so both checked gives 3.
						int iOsdMode = 0;
						if (OsdBoldChk.Checked)
						{
							iOsdMode = 1; // OsdBold
						}
						
						if (OsdItalicChk.Checked)
						{
							iOsdMode += 2; // OsdItalic
						}
						
						Color backColor = osdTextTxt.BackColor;
						// Colors are packed as 0x00BBGGRR; pure red (255,0,0) becomes 255 and pure
						// blue becomes 0xFF0000.
						int bgdColor = ((backColor.B << 16) +  (backColor.G << 8) +  (backColor.R));
					
						Color foreColor = osdTextTxt.ForeColor;
						int txtColor = ((foreColor.B << 16) +  (foreColor.G << 8) +  (foreColor.R));
					
						m_livewire.load_osdText(m_osd1_component, osdTextTxt.Text, int.Parse(OsdXTxt.Text), int.Parse(OsdYTxt.Text), OsdFontTxt.Text, int.Parse(OsdFontSizeTxt.Text), iOsdMode, txtColor, int.Parse(OsdAlphaTxt.Text), bgdColor, int.Parse(OsdBgdAlphaTxt.Text));
						
						m_livewire.update_osd(m_osd1_component);
					}
					catch(Exception)
					{
						// Any failure, including unparseable numbers in the position, size or
						// alpha boxes, is reduced to a console message and nothing is sent after
						// it.
						System.Console.Write("Exception!");
					}
				}
			}
		}

		/// <summary>
		/// Clears the OSD component's contents, then update_osd applies the empty overlay.
		/// </summary>
		private void osdResetbutton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{
					try
					{
						m_livewire.flush_osd(m_osd1_component);
						m_livewire.update_osd(m_osd1_component);
					}
					catch (System.InvalidCastException)
					{
					}
				}
			}	
		}

		/// <summary>
		/// Loads a bitmap or targa image into the OSD at the X and Y fields with the text alpha.
		/// The chosen file is remembered only after a successful load, and UninitializeComponent
		/// saves it to the registry.
		/// </summary>
		private void osdLoadImageButton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{							
					try
					{
						openImageDialog.Filter = "bitmaps (*.bmp)|*.bmp|targa (*.tga)|*.tga";
						openImageDialog.FileName = m_sOsdImage;

						if (openImageDialog.ShowDialog() == DialogResult.OK)
						{
							m_livewire.load_osdImage(m_osd1_component, openImageDialog.FileName, int.Parse(OsdXTxt.Text), int.Parse(OsdYTxt.Text), int.Parse(OsdAlphaTxt.Text));						
							m_livewire.update_osd(m_osd1_component);
							m_sOsdImage = openImageDialog.FileName;
						}
					}
					catch (System.InvalidCastException)
					{
					}
					catch (System.FormatException)
					{
					}
				}
			}
		}
		
		/// <summary>
		/// Colors are kept on the preview text box itself, foreground for text and background for
		/// fill, and osdLoadText_Click and PrintOSDChar read them from there.
		/// </summary>
		private void osdTextColorButton_Click(object sender, System.EventArgs e)
		{
			colorDialog.Color = osdTextTxt.ForeColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				osdTextTxt.ForeColor = colorDialog.Color;
			}
		}

		private void osdBgdColorButton_Click(object sender, System.EventArgs e)
		{
			colorDialog.Color = osdTextTxt.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				osdTextTxt.BackColor = colorDialog.Color;      
			}
		}

		/// <summary>
		/// Re-applies the OSD component's pending content without changing it.
		/// </summary>
		private void UpdateDropDownButton_Click(object sender, System.EventArgs e)
		{
			if (m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{					
					m_livewire.update_osd(m_osd1_component);					
				}
			}
		}

		/// <summary>
		/// Sets a storage component's output path, silently doing nothing when the library is
		/// missing or uninitialized. Only InvalidCastException is caught.
		/// </summary>
		private void SetFilename(String sComponent, String sPath)
		{
			if(m_livewire != null)
			{
				if (m_livewire.isInitialized())
				{
					try
					{
						m_livewire.set_path(sComponent, sPath);
					}
					catch(System.InvalidCastException)
					{
					}
				}
			}
		}
		
		/// <summary>
		/// Cuts everything from the last '.' and appends sExtension, which includes its own dot.
		/// For example "clip.v1.mpg" with ".mpa" gives "clip.v1.mpa", a name without a dot just
		/// gains the extension, and an empty name returns the extension alone.
		/// </summary>
		private String ChgFilenameExt(String sFilename, String sExtension)
		{
			if (sFilename.Length > 0)
			{
				int i = sFilename.LastIndexOf(".");
				if (i >= 0)
				{
					sFilename = sFilename.Remove(i);
				}
			}
			
			return sFilename + sExtension;
		}
		
		/// <summary>
		/// Keeps the preview caption in step with the panel size and repaints the panel.
		/// </summary>
		private void previewWindow_SizeChanged(object sender, System.EventArgs e)
		{
			Previewchk.Text = m_preview1_branch + " (" + previewWindow.Bounds.Width + " x " + previewWindow.Bounds.Height + ")";
			previewWindow.Refresh();
		}
        
        /// <summary>
        /// Saves the form's settings to the registry and then releases the library. Parsed counts
        /// fall back to 0 or 1 so integers are always written, which the constructor's int casts
        /// rely on.
        /// </summary>
        private void UninitializeComponent()
        {
            int iCaptureDuration = 0;

            try
            {
                iCaptureDuration = int.Parse(captureDurationTxt.Text);
            }
            catch (FormatException)
            {
            }

            int iCaptureSegments = 1;

            try
            {
                iCaptureSegments = int.Parse(captureSegmentTxt.Text);
            }
            catch (FormatException)
            {
            }

            int iStillSegments = 1;

            try
            {
                iStillSegments = int.Parse(grabEachTxt.Text);
            }
            catch (FormatException)
            {
            }

            int iNumStills = 1;

            try
            {
                iNumStills = int.Parse(grabNbTxt.Text);
            }
            catch (FormatException)
            {
            }
            Microsoft.Win32.Registry.SetValue(m_sRegistryPath, "Properties File Name", m_sXmlFilename);            
            Microsoft.Win32.Registry.SetValue(m_sRegistryPath, "Mpeg File Name", captureFilenameTxt.Text);
            Microsoft.Win32.Registry.SetValue(m_sRegistryPath, "Capture Duration", iCaptureDuration);
            Microsoft.Win32.Registry.SetValue(m_sRegistryPath, "Capture Segments", iCaptureSegments);
            Microsoft.Win32.Registry.SetValue(m_sRegistryPath, "Grab File Name", grabFilenameTxt.Text);
            Microsoft.Win32.Registry.SetValue(m_sRegistryPath, "Still Image Distance", iStillSegments);
            Microsoft.Win32.Registry.SetValue(m_sRegistryPath, "Still Image Number", iNumStills);
            // When minimized, RestoreBounds gives the normal position, so the saved location is
            // not the minimized one.
            Rectangle windowBounds = WindowState == FormWindowState.Minimized ? RestoreBounds : Bounds;
            Microsoft.Win32.Registry.SetValue(m_sRegistryPath, "Window X", windowBounds.Location.X);
            Microsoft.Win32.Registry.SetValue(m_sRegistryPath, "Window Y", windowBounds.Location.Y);
            Microsoft.Win32.Registry.SetValue(m_sRegistryPath, "OSD Bitmap File Name", m_sOsdImage);            
            // Teardown order: unadvise, unregister the notification if a token was issued, drop
            // both OSD interfaces, then uninitialize. It is skipped when the library never
            // initialized.
            m_sLastGrabPath = "";

			if (m_livewire.isInitialized())
			{
				m_livewire.unadvise(this);
				
				if (m_iNotificationToken != 0)
					m_livewire.unregister_notification(m_iNotificationToken);

				m_lcd = null;
				m_OsdHd1 = null;
				m_livewire.uninitialize(null);
			}
		}

        /// <summary>
        /// Mirrors the selected OSD branch's running state in the checkbox. Setting Checked raises
        /// osdCheckBox_CheckedChanged, but since the value matches the current state that handler
        /// neither starts nor stops anything; any exception unchecks the box.
        /// </summary>
        private void osdBranchcomboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_livewire != null)
            {
                if (m_livewire.isInitialized())
                {
                    try
                    {
                        osdChk.Checked = (m_livewire.get_branchState(osdBranchcmb.Text) == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING);
                    }
                    catch
                    {
                        osdChk.Checked = false;
                    }
                }
            }
            else
            {
                osdChk.Checked = false;
            }
        }

        private void Previewchk_CheckedChanged(object sender, System.EventArgs e)
        {
            if (Previewchk.Checked)
            {
                ManagePreview(true);
            }
            else
            {
                ManagePreview(false);
            }
        }

        /// <summary>
        /// Turning the preview on disables the profile browse button and, if the branch is idle,
        /// binds the preview component to the panel's handle before starting it. Turning it off
        /// stops a running branch and re-enables the browse button.
        /// </summary>
        private void ManagePreview(bool bEnablePreview)
        {
            if (m_livewire != null)
            {
                if (m_livewire.isInitialized())
                {
                    if (bEnablePreview)
                    {
                        xmlBrowseBtn.Enabled = false;

                        if (m_livewire.get_branchState(m_preview1_branch) == VIT_BRANCH_STATE.VIT_BRANCH_IDLE)
                        {
                            m_livewire.set_previewWindow(m_preview1_component, previewWindow.Handle);
                            m_livewire.start(m_preview1_branch);
                        }
                    }
                    else
                    {
                        if (m_livewire.get_branchState(m_preview1_branch) == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING)
                        {
                            m_livewire.stop(m_preview1_branch);
                        }

                        xmlBrowseBtn.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Re-reads all detected inputs from the library on demand.
        /// </summary>
        private void CameraDetectionRefreshBtn_Click(object sender, System.EventArgs e)
        {
            PollCameraDetection();
        }

        /// <summary>
        /// Keeps the tab control 14 pixels narrower than the form so it fits inside the window
        /// border.
        /// </summary>
        private void mainWindow_Resize(object sender, System.EventArgs e)
        {
            MainMenuTab.Width = this.Width - 14;
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
        }

        private void progressBar2_Click(object sender, System.EventArgs e)
        {

        }

        private void label21_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Runs on the UI thread at the timer's default interval and copies the audio levels into
        /// the meters under the same locks Notify uses. A bar value is 90 plus the dBFS level, so
        /// -6 dBFS gives 84, 0 fills the bar and -90 leaves it empty.
        /// </summary>
        private void AudioMeterTimer_Tick(object sender, System.EventArgs e)
        {
            lock (LeftAudioLock)
            {
                AudioBarLeft.Value = AudioBarLeft.Maximum + m_AudioLevelLeft;
                AudioBarLeft.Refresh();
                AudioLeftLbl.Text = "Left(" + m_AudioLevelLeft + " dBfs)";
            }

            lock (RightAudioLock)
            {
                AudioBarRight.Value = AudioBarRight.Maximum + m_AudioLevelRight;
                AudioBarRight.Refresh();
                AudioRightLbl.Text = "Right(" + m_AudioLevelRight + " dBfs)";
            }
       }

        private void LiveOsdTxt_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            
        }
        
        /// <summary>
        /// Draws one string at iX, iY on the OSD component with the tab's current font, style,
        /// colors and alphas, using the same mode bits and 0x00BBGGRR packing as osdLoadText_Click.
        /// Nothing is drawn when any of the four required fields is empty, and parse failures are
        /// swallowed.
        /// </summary>
        private void PrintOSDChar(String sText, Int32 iX, Int32 iY)
        {
            if (m_livewire != null)
            {
                if (m_livewire.isInitialized())
                {
                    try
                    {
                        if ((OsdFontTxt.Text != "") && (OsdFontSizeTxt.Text != "") && (OsdAlphaTxt.Text != "") && (OsdBgdAlphaTxt.Text != ""))
                        {
                            int iOsdMode = 0;
                            if (OsdBoldChk.Checked)
                            {
                                iOsdMode = 1; // OsdBold
                            }

                            if (OsdItalicChk.Checked)
                            {
                                iOsdMode += 2; // OsdItalic
                            }

                            Color backColor = osdTextTxt.BackColor;
                            int bgdColor = ((backColor.B << 16) + (backColor.G << 8) + (backColor.R));

                            Color foreColor = osdTextTxt.ForeColor;
                            int txtColor = ((foreColor.B << 16) + (foreColor.G << 8) + (foreColor.R));

                            m_livewire.load_osdText(m_osd1_component, sText, iX, iY, OsdFontTxt.Text, int.Parse(OsdFontSizeTxt.Text), iOsdMode, txtColor, int.Parse(OsdAlphaTxt.Text), bgdColor, int.Parse(OsdBgdAlphaTxt.Text));

                            m_livewire.update_osd(m_osd1_component);
                        }
                    }
                    catch (System.InvalidCastException)
                    {
                    }
                    catch (System.FormatException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Advances the live cursor by half the font size and wraps to a new line, one font size
        /// lower, once X passes 720. When Y passes 480 it resets to 0 and returns true so the
        /// caller clears the overlay. With size 20, X wraps after 73 steps (730 &gt; 720), and Y
        /// wraps at 500 after 25 lines. An empty size field leaves the cursor unchanged.
        /// </summary>
        private bool UpdateLiveOsdPosition()
        {
            if (OsdFontSizeTxt.Text != "")
            {
                m_iLiveOsdCurrentX += (int.Parse(OsdFontSizeTxt.Text) / 2);

                if (m_iLiveOsdCurrentX > 720)
                {
                    m_iLiveOsdCurrentX = 0;
                    m_iLiveOsdCurrentY += (int.Parse(OsdFontSizeTxt.Text));

                    if (m_iLiveOsdCurrentY > 480)
                    {
                        m_iLiveOsdCurrentY = 0;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the OSD component and re-applies it with the offsets from the X and Y offset
        /// boxes.
        /// </summary>
        private void ResetLiveOsd()
        {
            if (m_livewire != null)
            {
                if (m_livewire.isInitialized())
                {
                    m_livewire.flush_osd(m_osd1_component);
                    m_livewire.update_osd(m_osd1_component, int.Parse(xPositionTxt.Text), int.Parse(yPositionTxt.Text));
                }
            }

        }
        
        /// <summary>
        /// Treats the text box as a key source for live OSD typing. Enter moves the cursor to the
        /// next line even when the OSD is off, clearing the overlay once past 480. Other keys are
        /// drawn only when the OSD checkbox is on, after the cursor advances, so the first
        /// character lands at half the font size. The box is emptied after each key.
        /// </summary>
        private void LiveOsdTxt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (c == '\r')
            {
                m_iLiveOsdCurrentX = 0;
                m_iLiveOsdCurrentY += int.Parse(OsdFontSizeTxt.Text);

                if (m_iLiveOsdCurrentY > 480)
                {
                    m_iLiveOsdCurrentY = 0;
                    ResetLiveOsd();
                }
            }
            else
            {
                if (osdChk.Checked)
                {
                    if (UpdateLiveOsdPosition())
                    {
                        ResetLiveOsd();                    
                    }
                    PrintOSDChar(e.KeyChar.ToString(), m_iLiveOsdCurrentX, m_iLiveOsdCurrentY);
                }
            }

            LiveOsdTxt.Text = "";
        }

        private void LiveOsdTxt_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Toggles the timer that draws random digits on the OSD; its 1 ms interval makes it fire
        /// as often as the message loop allows.
        /// </summary>
        private void button1_Click_1(object sender, System.EventArgs e)
        {
            if (!LiveOsdTimer.Enabled)
            {
                LiveOsdTimer.Enabled = true;
            }
            else
            {
                LiveOsdTimer.Enabled = false;
            }

        }

        /// <summary>
        /// Draws one random digit, 0 to 9 from Next(10), per tick at the advancing cursor, only
        /// while the OSD checkbox is on; a full screen clears the overlay first.
        /// </summary>
        private void LiveOsdTimer_Tick(object sender, System.EventArgs e)
        {
            if (osdChk.Checked)
            {
                if (UpdateLiveOsdPosition())
                {
                    ResetLiveOsd();
                }
                int iOsdStr = m_LiveOsdRandom.Next(10);

                PrintOSDChar(iOsdStr.ToString(), m_iLiveOsdCurrentX, m_iLiveOsdCurrentY);
            }
        }

        private void osdChk_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void mainWindow_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Stops the live OSD timer so no more drawing happens during shutdown, then stops the
        /// selected OSD branch if it is running and waits 100 ms before closing continues.
        /// </summary>
        private void mainWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            LiveOsdTimer.Enabled = false;

            if (m_livewire != null)
            {
                if (m_livewire.isInitialized())
                {
                    if (m_livewire.get_branchState(osdBranchcmb.Text) == VIT_BRANCH_STATE.VIT_BRANCH_RUNNING)
                    {
                       m_livewire.stop(osdBranchcmb.Text);
                       System.Threading.Thread.Sleep(100);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a capture implementation around the current library object, gets the overlay
        /// manager through GetInstance, initializes it and pushes the sample menu and status built
        /// below.
        /// </summary>
        private void button1_Click_2(object sender, System.EventArgs e)
        {
            CaptureCardImplementation capture = new CaptureCardImplementation(m_livewire);
            DeviceControlOverlayManager manager = DeviceControlOverlayManager.GetInstance(capture);

            manager.Initialize();
            manager.UpdateOverlay(BuildOverlayMenu(), BuildOverlayStatus());
        }

        /// <summary>
        /// Sample overlay menu shown as page 1 of 2, with nine items that vary in whether they are
        /// enabled or open a sub-menu; the four "Test Device 1" to "Test Device 4" items are
        /// disabled.
        /// </summary>
        private DeviceControlOverlayMenu BuildOverlayMenu()
        {
            DeviceControlOverlayMenu menu = new DeviceControlOverlayMenu();
            
            menu.PageIndex = 1;
            menu.TotalPages = 2;

            DeviceControlOverlayMenuItem item1 = new DeviceControlOverlayMenuItem();
            
            item1.Text = "Digital Capture";
            item1.HasSubMenu = true;
            item1.Enabled = true;
            
            menu.MenuItems.Add(item1);

            DeviceControlOverlayMenuItem item2 = new DeviceControlOverlayMenuItem();
            
            item2.Text = "Camera 1088";
            item2.HasSubMenu = true;
            item2.Enabled = true;

            menu.MenuItems.Add(item2);

            DeviceControlOverlayMenuItem item3 = new DeviceControlOverlayMenuItem();
            
            item3.Text = "Insufflator";
            item3.HasSubMenu = false;
            item3.Enabled = true;

            menu.MenuItems.Add(item3);

            DeviceControlOverlayMenuItem item4 = new DeviceControlOverlayMenuItem();

            item4.Text = "Test Device 1";
            item4.HasSubMenu = true;
            item4.Enabled = false;
            
            menu.MenuItems.Add(item4);
            
            DeviceControlOverlayMenuItem item5 = new DeviceControlOverlayMenuItem();
            
            item5.Text = "Test Device 2";
            item5.HasSubMenu = true;
            item5.Enabled = false;

            menu.MenuItems.Add(item5);
            
            DeviceControlOverlayMenuItem item6 = new DeviceControlOverlayMenuItem();
            
            item6.Text = "Test Device 3";
            item6.HasSubMenu = false;
            item6.Enabled = false;

            menu.MenuItems.Add(item6);
            
            DeviceControlOverlayMenuItem item7 = new DeviceControlOverlayMenuItem();
            
            item7.Text = "Test Device 4";
            item7.HasSubMenu = false;
            item7.Enabled = false;

            menu.MenuItems.Add(item7);
            
            DeviceControlOverlayMenuItem item8 = new DeviceControlOverlayMenuItem();

            item8.Text = "Test Device 5";
            item8.HasSubMenu = true;
            item8.Enabled = true;
            
            menu.MenuItems.Add(item8);

            DeviceControlOverlayMenuItem item9 = new DeviceControlOverlayMenuItem();
            
            item9.Text = "Test Device 6";
            item9.HasSubMenu = true;
            item9.Enabled = true;

            menu.MenuItems.Add(item9);

            return menu;
        }

        /// <summary>
        /// Sample status list with two devices, each carrying a title, an error text and items that
        /// are either Text with a value or ProgressBar with Position and Size values, such as 8 and
        /// 10 for the first device's bar.
        /// </summary>
        private DeviceControlOverlayStatusList BuildOverlayStatus()
        {
            DeviceControlOverlayStatusList list = new DeviceControlOverlayStatusList();

            DeviceControlOverlayStatus item1 = new DeviceControlOverlayStatus();
            
            item1.Title = "Test Device # 1";
            item1.Error = "Error Message 1";

            DeviceControlOverlayStatusItem item1Item1 = new DeviceControlOverlayStatusItem();
            
            item1Item1.Type = StatusType.Text;
            item1Item1.Title = "Title 1";
            item1Item1.Text = "Value1";
            item1Item1.Position = 0;
            item1Item1.Size = 0;

            item1.StatusItems.Add(item1Item1);

            DeviceControlOverlayStatusItem item1Item2 = new DeviceControlOverlayStatusItem();
            
            item1Item2.Type = StatusType.ProgressBar;
            item1Item2.Title = "Title 2";
            item1Item2.Position = 8;
            item1Item2.Size = 10;

            item1.StatusItems.Add(item1Item2);

            list.Status.Add(item1);
            
            DeviceControlOverlayStatus item2 = new DeviceControlOverlayStatus();
            
            item2.Title = "Test Device # 2";
            item2.Error = "Error Message 2";

            DeviceControlOverlayStatusItem item2Item1 = new DeviceControlOverlayStatusItem();
            
            item2Item1.Type = StatusType.Text;
            item2Item1.Title = "Title 1";
            item2Item1.Text = "Value1";
            item2Item1.Position = 0;
            item2Item1.Size = 0;

            item2.StatusItems.Add(item2Item1);

            DeviceControlOverlayStatusItem item2Item2 = new DeviceControlOverlayStatusItem();
            
            item2Item2.Type = StatusType.ProgressBar;
            item2Item2.Title = "Title 2";
            item2Item2.Position = 3;
            item2Item2.Size = 10;

            item2.StatusItems.Add(item2Item2);
            
            DeviceControlOverlayStatusItem item2Item3 = new DeviceControlOverlayStatusItem();
            
            item2Item3.Type = StatusType.ProgressBar;
            item2Item3.Title = "Title 3";
            item2Item3.Position = 5;
            item2Item3.Size = 10;

            item2.StatusItems.Add(item2Item3);

            DeviceControlOverlayStatusItem item2Item4 = new DeviceControlOverlayStatusItem();
            
            item2Item4.Type = StatusType.Text;
            item2Item4.Title = "Title 4";
            item2Item4.Text = "Value4";
            item2Item4.Position = 0;
            item2Item4.Size = 0;

            item2.StatusItems.Add(item2Item4);
            
            list.Status.Add(item2);

            return list;
        }

        /// <summary>
        /// Pans the OSD component by the X and Y offset fields and then applies the change with
        /// update_osd.
        /// </summary>
        private void OsdPanscanBtn_Click(object sender, System.EventArgs e)
        {
            if (m_livewire != null)
            {
                if (m_livewire.isInitialized())
                {
                    m_livewire.panscan_osd(m_osd1_component, int.Parse(xPositionTxt.Text), int.Parse(yPositionTxt.Text));

                    m_livewire.update_osd(m_osd1_component);
                }
            }
        }
    }
}
