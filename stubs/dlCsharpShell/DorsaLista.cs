// Stand-in for the vendor's DorsaLista SDK (dlCsharpShell): the engine of one capture device.
// It keeps in memory what the reference file given to InitializeAssemblyContainer declares: components
// with their parameters, segments with their profiles, branches with the components they use, and the
// inputs' signal. Branch commands answer at once; their events follow on another thread. A branch whose
// component has a parameter with Role="Path" creates a file there when it starts and a new one on split;
// a branch whose component has a Role="Count" parameter writes that many still images at the path of its
// writer (the component with Role="LastFile"); a branch whose component has a Role="User" parameter
// connects only while that user is set, and tells so a moment after it starts. No hardware is driven and
// nothing is rendered.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace dlCsharpShell
{
    /// <summary>
    /// The engine of one device.
    /// </summary>
    public class DorsaLista
    {
        private class Parameter
        {
            public XElement Node;
            public string Name;
            public string Value;
            public string Role;
            public DL_COMPONENT_PARAMETER_TYPE Type;
            public List<string> Enumerators;
        }

        private class Component
        {
            public string Name;
            public string Segment;
            public List<Parameter> Parameters;
        }

        private class Segment
        {
            public XElement Node;
            public string Name;
            public string Profile;
            public List<string> Profiles;
        }

        private class Branch
        {
            public string Name;
            public List<string> Components;
            public VIT_BRANCH_STATE State;
        }

        private readonly object sync = new object();
        private bool isInitialized;
        private string referenceFile;
        private XDocument reference;
        private List<Component> components = new List<Component>();
        private List<Segment> segments = new List<Segment>();
        private List<Branch> branches = new List<Branch>();
        private List<string> assemblies = new List<string>();
        private List<INPUT_STATE> videoInputs = new List<INPUT_STATE>();
        private List<AUDIO_INPUT_STATE> audioInputs = new List<AUDIO_INPUT_STATE>();
        private string selectedAssembly;
        private int assemblyCursor, segmentCursor, componentCursor;
        private string componentSegment;
        private BlockingCollection<DL_EVENT_MNG> events;

        private Point osdPosition;
        private PageWindow osdPage;

        #region Engine and assembly container

        public bool Initialize(string environment)
        {
            isInitialized = true;
            return true;
        }

        public bool UnInitialize()
        {
            UnsubscribeEvents();
            isInitialized = false;
            return true;
        }

        public bool InitializeAssemblyContainer(string referenceFileName)
        {
            if (!isInitialized || !File.Exists(referenceFileName)) return false;
            try
            {
                var doc = XDocument.Load(referenceFileName);
                var root = doc.Root;
                lock (sync)
                {
                    components = root.Elements("ComponentsSection").Elements("Component").Select(c => new Component
                    {
                        Name = (string)c.Attribute("Name"),
                        Segment = (string)c.Attribute("Segment") ?? "",
                        Parameters = c.Elements("Parameter").Select(ReadParameter).ToList()
                    }).ToList();
                    segments = root.Elements("SegmentsSection").Elements("Segment").Select(s => new Segment
                    {
                        Node = s,
                        Name = (string)s.Attribute("Name"),
                        Profile = (string)s.Attribute("Profile") ?? "",
                        Profiles = s.Elements("Profile").Select(p => (string)p.Attribute("Name")).ToList()
                    }).ToList();
                    branches = root.Elements("BranchesSection").Elements("Branch").Select(b => new Branch
                    {
                        Name = (string)b.Attribute("Name"),
                        Components = ((string)b.Attribute("Components") ?? "").Split(',').Select(n => n.Trim()).Where(n => n != "").ToList(),
                        State = VIT_BRANCH_STATE.BS_STOPPED
                    }).ToList();
                    assemblies = root.Elements("AssemblySection").Elements("Assembly").Select(a => (string)a.Attribute("Name") ?? "").ToList();
                    selectedAssembly = (string)root.Elements("AssemblyContainerSection").Elements("SelectedAssembly").Attributes("Name").FirstOrDefault() ?? assemblies.FirstOrDefault();
                    var inputs = root.Elements("InputsSection").Elements("Input").ToList();
                    videoInputs = inputs.Select(i => new INPUT_STATE
                    {
                        eUniqueId = (uint)i.Attribute("UniqueId"),
                        eVideoInput = (uint)i.Attribute("Port"),
                        eState = (uint?)i.Attribute("State") ?? 0,
                        ulWidth = (uint?)i.Attribute("Width") ?? 0,
                        ulHeight = (uint?)i.Attribute("Height") ?? 0,
                        ulFrameRate = (uint?)i.Attribute("FrameRate") ?? 0,
                        ulIsInterlaced = (uint?)i.Attribute("Interlaced") ?? 0
                    }).ToList();
                    audioInputs = inputs.Select(i => new AUDIO_INPUT_STATE
                    {
                        eUniqueId = (uint)i.Attribute("UniqueId"),
                        eAudioInput = (uint)i.Attribute("Port"),
                        eState = (uint?)i.Attribute("AudioState") ?? 0,
                        eFormatType = (uint?)i.Attribute("AudioFormat") ?? 0,
                        ulSampleRate = (uint?)i.Attribute("SampleRate") ?? 0
                    }).ToList();
                    reference = doc;
                    referenceFile = referenceFileName;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static Parameter ReadParameter(XElement node)
        {
            var enumerators = node.Elements("Enumerator").Select(e => (string)e.Attribute("Value")).ToList();
            var type = string.Equals((string)node.Attribute("Type"), "Text", StringComparison.OrdinalIgnoreCase)
                ? DL_COMPONENT_PARAMETER_TYPE.DL_COMPONENT_PARAMETER_TYPE_TEXT
                : DL_COMPONENT_PARAMETER_TYPE.DL_COMPONENT_PARAMETER_TYPE_INT;
            return new Parameter
            {
                Node = node,
                Name = (string)node.Attribute("Name"),
                Value = (string)node.Attribute("Value") ?? "",
                Role = (string)node.Attribute("Role") ?? "",
                Type = enumerators.Count > 0 ? DL_COMPONENT_PARAMETER_TYPE.DL_COMPONENT_PARAMETER_TYPE_ENUM : type,
                Enumerators = enumerators
            };
        }

        public bool UnInitializeAssemblyContainer()
        {
            lock (sync)
            {
                if (reference == null) return false;
                reference = null;
                components = new List<Component>();
                segments = new List<Segment>();
                branches = new List<Branch>();
                return true;
            }
        }

        /// <summary>
        /// Writes the parameter values and the selected profiles back into the reference file.
        /// </summary>
        public void StoreState()
        {
            lock (sync)
            {
                if (reference == null) return;
                foreach (var parameter in components.SelectMany(c => c.Parameters))
                    parameter.Node.SetAttributeValue("Value", parameter.Value);
                foreach (var segment in segments)
                    segment.Node.SetAttributeValue("Profile", segment.Profile);
                reference.Save(referenceFile);
            }
        }

        public string FirstAssembly
        {
            get
            {
                assemblyCursor = 0;
                return NextAssembly;
            }
        }

        public string NextAssembly
        {
            get { return assemblyCursor < assemblies.Count ? assemblies[assemblyCursor++] : null; }
        }

        public string Assembly
        {
            get { return reference == null ? null : selectedAssembly; }
        }

        public bool put_Assembly(string assemblyName)
        {
            if (!assemblies.Contains(assemblyName)) return false;
            selectedAssembly = assemblyName;
            return true;
        }

        public string get_Profile(string segment)
        {
            var found = segments.FirstOrDefault(s => s.Name == segment);
            return found == null ? null : found.Profile;
        }

        public bool put_Profile(string segment, string profile)
        {
            var found = segments.FirstOrDefault(s => s.Name == segment);
            if (found == null || !found.Profiles.Contains(profile)) return false;
            found.Profile = profile;
            PostInputStates();
            return true;
        }

        public string FirstSegment
        {
            get
            {
                segmentCursor = 0;
                return NextSegment;
            }
        }

        public string NextSegment
        {
            get { return segmentCursor < segments.Count ? segments[segmentCursor++].Name : ""; }
        }

        public string get_FirstComponent(string segment)
        {
            componentSegment = segment;
            componentCursor = 0;
            return NextComponent;
        }

        public string NextComponent
        {
            get
            {
                var inSegment = components.Where(c => c.Segment == componentSegment).ToList();
                return componentCursor < inSegment.Count ? inSegment[componentCursor++].Name : "";
            }
        }

        #endregion

        #region Parameters

        private Parameter FindParameter(string component, string parameter)
        {
            lock (sync)
            {
                var found = components.FirstOrDefault(c => c.Name == component);
                return found == null ? null : found.Parameters.FirstOrDefault(p => p.Name == parameter);
            }
        }

        public int get_ComponentParameter(string component, string parameter)
        {
            var found = FindParameter(component, parameter);
            int value;
            return found != null && int.TryParse(found.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : int.MinValue;
        }

        public int GetComponentParameter(string component, string parameter)
        {
            return get_ComponentParameter(component, parameter);
        }

        public int this[string component, string parameter]
        {
            get { return get_ComponentParameter(component, parameter); }
        }

        public string get_ComponentParameterText(string component, string parameter)
        {
            var found = FindParameter(component, parameter);
            return found == null ? null : found.Value;
        }

        public bool put_ComponentParameter(string component, string parameter, int value)
        {
            return PutParameter(component, parameter, value.ToString(CultureInfo.InvariantCulture));
        }

        public bool put_ComponentParameterText(string component, string parameter, string value)
        {
            return PutParameter(component, parameter, value);
        }

        private bool PutParameter(string component, string parameter, string value)
        {
            var found = FindParameter(component, parameter);
            if (found == null || value == null) return false;
            if (found.Type == DL_COMPONENT_PARAMETER_TYPE.DL_COMPONENT_PARAMETER_TYPE_ENUM && !found.Enumerators.Contains(value)) return false;
            int number;
            if (found.Type == DL_COMPONENT_PARAMETER_TYPE.DL_COMPONENT_PARAMETER_TYPE_INT && !int.TryParse(value, out number)) return false;
            found.Value = value;

            if (found.Role == "Reraise")
                PostInputStates();
            if (found.Role == "Count")
            {
                foreach (var branch in BranchesUsing(component).Where(b => b.State == VIT_BRANCH_STATE.BS_STARTED))
                    StartGrab(branch);
            }
            return true;
        }

        public IEnumerable<ParamInfo> get_ComponentParameters(string component)
        {
            var found = components.FirstOrDefault(c => c.Name == component);
            if (found == null) return new List<ParamInfo>();
            return found.Parameters.Select(p => new ParamInfo
            {
                strParameterName = p.Name,
                ParameterType = (int)p.Type,
                Enumerators = new List<string>(p.Enumerators)
            }).ToList();
        }

        #endregion

        #region Branches

        public List<string> Branches
        {
            get
            {
                lock (sync) return branches.Select(b => b.Name).ToList();
            }
        }

        private Branch FindBranch(string branchName)
        {
            lock (sync) return branches.FirstOrDefault(b => b.Name == branchName);
        }

        private IEnumerable<Branch> BranchesUsing(string component)
        {
            lock (sync) return branches.Where(b => b.Components.Contains(component)).ToList();
        }

        private IEnumerable<Component> ComponentsOf(Branch branch, string role)
        {
            lock (sync) return components.Where(c => branch.Components.Contains(c.Name) && c.Parameters.Any(p => p.Role == role)).ToList();
        }

        public int get_BranchState(string branchName)
        {
            var branch = FindBranch(branchName);
            return (int)(branch == null ? VIT_BRANCH_STATE.BS_INVALID : branch.State);
        }

        public bool Start(int flags, string branchName)
        {
            var branch = FindBranch(branchName);
            if (branch == null || !WriteFiles(branch)) return false;
            branch.State = VIT_BRANCH_STATE.BS_STARTED;
            Post(DL_EVENT_ENUM.DL_EVENT_BRANCH_STARTED, branchName);

            foreach (var streamer in ComponentsOf(branch, "User"))
            {
                // the connection's outcome follows once the attempt is over
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    Thread.Sleep(300);
                    if (branch.State != VIT_BRANCH_STATE.BS_STARTED) return;
                    if (string.IsNullOrEmpty(streamer.Parameters.First(p => p.Role == "User").Value))
                    {
                        branch.State = VIT_BRANCH_STATE.BS_FAILED;
                        Post(DL_EVENT_ENUM.DL_EVENT_STREAMING_CONNECT_FAILED, streamer.Name, 0u, 1u);
                    }
                    else Post(DL_EVENT_ENUM.DL_EVENT_STREAMING_CONNECTED, streamer.Name);
                });
            }

            StartGrab(branch);
            return true;
        }

        public bool Stop(int flags, string branchName)
        {
            var branch = FindBranch(branchName);
            if (branch == null) return false;
            branch.State = VIT_BRANCH_STATE.BS_STOPPED;
            Post(DL_EVENT_ENUM.DL_EVENT_BRANCH_STOPPED, branchName);
            return true;
        }

        public bool Pause(int flags, string branchName)
        {
            var branch = FindBranch(branchName);
            if (branch == null || branch.State != VIT_BRANCH_STATE.BS_STARTED) return false;
            branch.State = VIT_BRANCH_STATE.BS_PAUSED;
            Post(DL_EVENT_ENUM.DL_EVENT_BRANCH_PAUSED, branchName);
            return true;
        }

        public bool Resume(int flags, string branchName)
        {
            var branch = FindBranch(branchName);
            if (branch == null || branch.State != VIT_BRANCH_STATE.BS_PAUSED) return false;
            branch.State = VIT_BRANCH_STATE.BS_STARTED;
            Post(DL_EVENT_ENUM.DL_EVENT_BRANCH_RESUMED, branchName);
            return true;
        }

        /// <summary>
        /// Executes a control command on a branch: VIT_CONTROL_CODE_COMMAND2 splits the files of a started branch;
        /// the other codes switch a branch that has no files, and are accepted as they are.
        /// </summary>
        public bool PostAndExecuteCommand(ref DL_CONTROL_COMMAND_MNG cmd)
        {
            var branch = FindBranch(cmd.strBranch);
            if (branch == null) return false;
            cmd.lReturnParameter = 0;
            if (cmd.lControlCode != (int)VIT_CONTROL_CODE.VIT_CONTROL_CODE_COMMAND2) return true;
            return branch.State == VIT_BRANCH_STATE.BS_STARTED && WriteFiles(branch);
        }

        /// <summary>
        /// Creates a new file at the path of each file writer of the branch; false if one cannot be written.
        /// </summary>
        private bool WriteFiles(Branch branch)
        {
            try
            {
                foreach (var writer in ComponentsOf(branch, "Path").Where(c => c.Parameters.All(p => p.Role != "LastFile")))
                {
                    var file = NextFileName(writer.Parameters.First(p => p.Role == "Path").Value);
                    File.WriteAllBytes(file, new byte[0]);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Expands a writer's path (%d date, %t time, %0 counter) into the name of a file that does not exist yet,
        /// creating its directory.
        /// </summary>
        private string NextFileName(string pattern)
        {
            var now = DateTime.Now;
            var name = pattern.Replace("%d", now.ToString("yyyyMMdd")).Replace("%t", now.ToString("HHmmss"));
            string file = name.Replace("%0", "0");
            lock (sync)
            {
                for (int n = 1; File.Exists(file); n++)
                {
                    file = name.Contains("%0")
                        ? name.Replace("%0", n.ToString(CultureInfo.InvariantCulture))
                        : Path.Combine(Path.GetDirectoryName(name) ?? "", string.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(name), n, Path.GetExtension(name)));
                }
            }
            var dir = Path.GetDirectoryName(Path.GetFullPath(file));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            return file;
        }

        /// <summary>
        /// Writes the number of still images that the branch's counter asks for, one a frame, at the path of the branch's
        /// writer; each image sets the writer's last file and is reported with DL_EVENTID_ERROR (uData[0] = 0).
        /// </summary>
        private void StartGrab(Branch branch)
        {
            var counter = ComponentsOf(branch, "Count").FirstOrDefault();
            var writer = ComponentsOf(branch, "LastFile").FirstOrDefault();
            if (counter == null || writer == null) return;
            var count = counter.Parameters.First(p => p.Role == "Count");
            int number;
            if (!int.TryParse(count.Value, out number) || number <= 0) return;
            count.Value = "0";

            var input = videoInputs.FirstOrDefault();
            int width = Math.Max(16, (int)input.ulWidth), height = Math.Max(16, (int)input.ulHeight);
            int frameMs = input.ulFrameRate > 0 ? (int)(1000000 / input.ulFrameRate) : 40;
            new Thread(() =>
            {
                Thread.Sleep(200);
                for (int i = 0; i < number && branch.State == VIT_BRANCH_STATE.BS_STARTED; i++)
                {
                    uint error = 0;
                    try
                    {
                        var file = Path.GetFullPath(NextFileName(writer.Parameters.First(p => p.Role == "Path").Value));
                        using (var image = new Bitmap(width, height))
                        {
                            using (var g = Graphics.FromImage(image)) g.Clear(Color.FromArgb(16 * (i % 16), 64, 128));
                            image.Save(file, ImageFormatOf(file));
                        }
                        writer.Parameters.First(p => p.Role == "LastFile").Value = file;
                    }
                    catch (Exception)
                    {
                        error = 1;
                    }
                    Post(DL_EVENT_ENUM.DL_EVENTID_ERROR, writer.Name, error, 0u);
                    Thread.Sleep(frameMs);
                }
            }) { IsBackground = true }.Start();
        }

        private static ImageFormat ImageFormatOf(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg;
                case ".png": return ImageFormat.Png;
                default: return ImageFormat.Bmp;
            }
        }

        #endregion

        #region Events

        public bool SubscribeEvents(EventProcessingDelegate callback)
        {
            if (callback == null || reference == null) return false;
            UnsubscribeEvents();
            var queue = new BlockingCollection<DL_EVENT_MNG>();
            events = queue;
            new Thread(() =>
            {
                foreach (var e in queue.GetConsumingEnumerable())
                {
                    try
                    {
                        callback(e);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine("dlCsharpShell: event {0} handler failed: {1}", e.uEventId, ex);
                    }
                }
            }) { IsBackground = true, Name = "DorsaLista events" }.Start();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Thread.Sleep(100);
                PostInputStates();
            });
            return true;
        }

        public void UnsubscribeEvents()
        {
            if (events != null) events.CompleteAdding();
            events = null;
        }

        private void Post(DL_EVENT_ENUM id, string message, params uint[] data)
        {
            Post(new DL_EVENT_MNG { uEventId = id, strMsg = message, uData = data.Length > 0 ? data : new uint[2] });
        }

        private void Post(DL_EVENT_MNG e)
        {
            var queue = events;
            if (queue == null) return;
            try
            {
                queue.Add(e);
            }
            catch (InvalidOperationException)
            {
                // unsubscribed meanwhile
            }
        }

        private void PostInputStates()
        {
            foreach (var video in videoInputs)
                Post(new DL_EVENT_MNG { uEventId = DL_EVENT_ENUM.DL_EVENTID_VIDEO_INPUT_STATE, stInputState = video, uData = new uint[2] });
            foreach (var audio in audioInputs)
                Post(new DL_EVENT_MNG { uEventId = DL_EVENT_ENUM.DL_EVENTID_AUDIO_INPUT_STATE, stAudioInputState = audio, uData = new uint[2] });
        }

        #endregion

        #region Rendering and pages

        public bool SetRenderSurface(string component, IntPtr hwnd)
        {
            return components.Any(c => c.Name == component);
        }

        public void SetRenderSurfaceRect(string component, int x, int y, int width, int height)
        {
        }

        public void SetOsdPosition(int x, int y)
        {
            osdPosition = new Point(x, y);
            if (osdPage != null) osdPage.Detail = string.Format("OSD position: {0}, {1}", x, y);
        }

        public void ShowPropertyPage()
        {
            new PageWindow("Property Page", string.Format("Assembly: {0}", Assembly)).ShowUntilClosed();
        }

        public void ShowOsdMenu(string device, List<string> osdChannels)
        {
            osdPage = new PageWindow("OSD Menu", string.Format("{0}, channels: {1}", device, string.Join(", ", osdChannels ?? new List<string>())));
            osdPage.Detail = string.Format("OSD position: {0}, {1}", osdPosition.X, osdPosition.Y);
            osdPage.ShowUntilClosed();
            osdPage = null;
        }

        public void ShowPciUpgradePage(string device)
        {
            new PageWindow("Upgrade", string.Format("Device: {0}", device)).ShowUntilClosed();
        }

        #endregion
    }
}
