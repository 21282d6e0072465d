using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using dlCsharpShell;
using TraceClient;


namespace SampleAppCommon
{
    /// <summary>
    /// Wraps a single DorsaLista instance. Failures are traced, passed to DlError.NotifyAboutError
    /// and then thrown as DlErrorException, in that order.
    /// </summary>
    public class DlHelper
    {
        private bool _isAssemblyContainerInitialized;
        private bool _isSubscriptionActive;

        /// <summary>
        /// Constructor
        /// </summary>
        public DlHelper()
        {
            DorsaLista = new DorsaLista();
        }

        public DorsaLista DorsaLista { get; private set; }

        public string DlEnvironment { get; set; }

        public string ReferenceFileName { get; set; }

        public bool IsAssemblyContainerInitialized
        {
            get { return _isAssemblyContainerInitialized; }
            private set
            {
                // The event fires only on a real change, and its sender is the DorsaLista instance
                // rather than this helper.
                if (_isAssemblyContainerInitialized == value)
                    return;
                _isAssemblyContainerInitialized = value;
                if (AssemblyContainerInitializeChangedEvent != null)
                    AssemblyContainerInitializeChangedEvent.Invoke(DorsaLista, new AssemblyContainerInitializeChangedEventArgs(_isAssemblyContainerInitialized));
            }
        }

        public event EventHandler <AssemblyContainerInitializeChangedEventArgs> AssemblyContainerInitializeChangedEvent;

        public void InitializeDlCore()
        {
            TraceHelper.Trace("InitializeDlCore()");
            bool result = DorsaLista.Initialize(DlEnvironment);
            if (result)
            {
                TraceHelper.Info("DorsaLista Core is initialized.");
            }
            else
            {
                TraceHelper.Error("Error while initialize DorsaLista Core.");
            }
            // Listeners are notified before the throw, so they see the message even though the
            // caller gets an exception.
            if (!result)
                DlError.NotifyAboutError("Error while initialize DorsaLista Core.");
            DlError.ThrowExceptionForBoolResult(result);
        }

        public void UninitializeDlCore()
        {
            TraceHelper.Trace("UninitializeDlCore()");
            DorsaLista.UnInitialize();
        }

        public void InitializeDlAssemblyContainer()
        {
            TraceHelper.Trace(string.Format("InitializeDlAssemblyContainer() with '{0}'",ReferenceFileName));
            bool result = DorsaLista.InitializeAssemblyContainer(ReferenceFileName);
            if (result)
            {
                TraceHelper.Info(string.Format("DorsaLista AssemblyContainer is initialized with '{0}' reference file.",ReferenceFileName));
            }
            else
            {
                TraceHelper.Error(string.Format("Error while initialize DorsaLista AssemblyContainer with '{0}' reference file.",ReferenceFileName));
            }
            if (!result)
                DlError.NotifyAboutError(string.Format("Error while initialize DorsaLista AssemblyContainer with '{0}' reference file.", ReferenceFileName));
            DlError.ThrowExceptionForBoolResult(result);
            // This is reached only after the throw check passes, so a failed initialization leaves
            // the flag false.
            IsAssemblyContainerInitialized = true;
        }

        public void UninitializeDlAssemblyContainer()
        {
            // The container call is skipped when it was never initialized, but the flag is still
            // forced false below. If uninitialization fails, the throw skips that line and the
            // flag stays true.
            if (IsAssemblyContainerInitialized)
            {
                TraceHelper.Trace("UninitializeDlAssemblyContainer()");
                bool result = DorsaLista.UnInitializeAssemblyContainer();
                if (result)
                {
                    TraceHelper.Info("DorsaLista AssemblyContainer is uninitialized.");
                }
                else
                {
                    TraceHelper.Error("Error while uninitialize DorsaLista AssemblyContainer.");
                }
                if (!result)
                    DlError.NotifyAboutError("Error while uninitialize DorsaLista AssemblyContainer.");
                DlError.ThrowExceptionForBoolResult(result);
            }
            IsAssemblyContainerInitialized = false;
        }

        /// <summary>
        /// To start the Dorsa Lista Engine by initializing the AssemblyContainer and subscribing to the DLNotificaitons
        /// </summary>
        public event EventHandler DLEngineStarted;
        /// <summary>
        /// The container must be initialized before subscribing. DLEngineStarted fires only when
        /// both steps succeed. Only DlErrorException is caught; any other exception propagates.
        /// </summary>
        public void StartDLEngine()
        {
            try
            {
                TraceHelper.Trace("StartDLEngine()");
                InitializeDlAssemblyContainer();
                SubscribeDlEvents();
                if (DLEngineStarted != null)
                    DLEngineStarted.Invoke(DorsaLista, new EventArgs());
            }
            catch (DlErrorException ex)
            {
                TraceHelper.Error(string.Format("Error while Starting DL Engine: {0}", ex.Message));
                DlError.NotifyAboutError("Error while Starting DL Engine.");
            }
        }

        /// <summary>
        /// To stop the Dorsa Lista Engine by storing the state of the branches and uninitialize the AssemblyContainer
        /// <para>This method will think of a case where branches are in any state other than STOP</para>
        /// </summary>
        public event EventHandler DLEngineStopped;
        /// <summary>
        /// Branches are stopped while the container is still initialized, because GetBranchState
        /// reports BS_INVALID once it is not. DLEngineStopped fires before the container is
        /// released, so handlers can still query it.
        /// </summary>
        public void StopDLEngine()
        {
            try
            {
                TraceHelper.Trace("StopDLEngine()");
                StopAllBranches();
                DorsaLista.StoreState();
                UnsubscribeDlEvents();
                if (DLEngineStopped != null)
                    DLEngineStopped.Invoke(DorsaLista, new EventArgs());
                UninitializeDlAssemblyContainer();
            }
            catch (DlErrorException ex)
            {
                TraceHelper.Error(string.Format("Error while Stopping DL Engine: {0}", ex.Message));
                DlError.NotifyAboutError("Error while Stopping DL Engine.");
            }
        }

        public void RestartDLEngine()
        {
            // StopDLEngine swallows DlErrorException, so the start runs even when the stop failed.
            StopDLEngine();
            StartDLEngine();
        }

        /// <summary>
        /// <para>To get assemblies, call FirstAssembly first to set the pointer to the start of the list</para>
        /// <para>Then call NextAssembly until the function returns NULL</para>
        /// </summary>
        /// <returns>Searches through the Assemblies and returns list of assemblies</returns>
        public List<string> GetAssemblies()
        {
            var assemblyList = new List<string>();
            // Enumeration stops at the first null or whitespace name, and FirstAssembly restarts
            // the list cursor.
            for (var assemblyName = DorsaLista.FirstAssembly; !string.IsNullOrWhiteSpace(assemblyName); assemblyName = DorsaLista.NextAssembly)
            {
                assemblyList.Add(assemblyName);
            }
            return assemblyList;
           
        }

        /// <summary>
        /// Get the name of the current assembly
        /// </summary>
        /// <returns>Assembly Name in String</returns>
        public string GetAssembly()
        {
            var assemblyName = DorsaLista.Assembly;
            // An empty or whitespace name counts as failure and throws.
            var result = !string.IsNullOrWhiteSpace(assemblyName);
            if (!result)
            {
                TraceHelper.Error("Error while getting current Assembly.");
            }
            DlError.ThrowExceptionForBoolResult(result);
            return assemblyName;
         
        }

        /// <summary>
        /// Set the Assembly with the input name
        /// </summary>
        /// <param name="assemblyName">Name of the Assembly in string</param>
        public void SetAssembly(string assemblyName)
        {
            bool result = DorsaLista.put_Assembly(assemblyName);
            if (!result)
            {
                TraceHelper.Error(string.Format("Error while setting Assembly '{0}'.", assemblyName));
            }
            DlError.ThrowExceptionForBoolResult(result);
        }

        /// <summary>
        /// To get the Profile of the correctponding component in a segment
        /// </summary>
        /// <param name="segment">Name of the Segment in String</param>
        /// <returns> Profile of the corresponding componenet</returns>
        public string GetProfile(string segment)
        {
            var profile = DorsaLista.get_Profile(segment);
            var result = !string.IsNullOrWhiteSpace(profile);
            if (!result)
            {
                TraceHelper.Error(string.Format("Error while getting  Profile for segment '{0}'.", segment));
            }
            DlError.ThrowExceptionForBoolResult(result);
            return profile;
        }

        /// <summary>
        /// To set the Profile for a given Segment
        /// </summary>
        /// <param name="segment">Name of the Segment in string</param>
        /// <param name="profile">Name of the Profile in string</param>
        public void SetProfile(string segment, string profile)
        {
            var result = DorsaLista.put_Profile(segment, profile);
            if (!result)
            {
                TraceHelper.Error(string.Format("Error while getting  Profile '{0}' for segment '{1}'.", profile, segment));
            }
            DlError.ThrowExceptionForBoolResult(result);
        }

        /// <summary>
        /// To get all the Branches for the current Profile
        /// </summary>
        /// <returns>List of branches</returns>
        public List<string> GetBranches()
        {
            // Returns the list from DorsaLista directly, not a copy made here.
            return DorsaLista.Branches;
        }

        /// <summary>
        /// To get the state of a named branch 
        /// </summary>
        /// <param name="branchName">Name of the Branches in sting</param>
        /// <returns></returns>
        public VIT_BRANCH_STATE GetBranchState(string branchName)
        {
            // Before the container is initialized this answers BS_INVALID without calling into
            // DorsaLista.
            if (!IsAssemblyContainerInitialized)
                return VIT_BRANCH_STATE.BS_INVALID;
            return (VIT_BRANCH_STATE)DorsaLista.get_BranchState(branchName);
        }

        /// <summary>
        /// To Start a named branch
        /// </summary>
        /// <param name="branchName">Name of the Branch in sting</param>
        /// <returns></returns>
        public bool StartBranch(string branchName) { return  DorsaLista.Start(0, branchName); }

        /// <summary>
        /// To Stop a named Branch
        /// </summary>
        /// <param name="branchName">Name of the Branch in string</param>
        /// <returns></returns>
        public bool StopBranch(string branchName) { return DorsaLista.Stop(0, branchName); }

        /// <summary>
        /// To Pause a named Branch
        /// </summary>
        /// <param name="branchName">Name of the Branch in string</param>
        /// <returns></returns>
        public bool PauseBranch(string branchName) { return DorsaLista.Pause(0, branchName); }

        /// <summary>
        /// To Resume a named Branch
        /// </summary>
        /// <param name="branchName">Name of the Branch in string</param>
        /// <returns></returns>
        public bool ResumeBranch(string branchName) { return DorsaLista.Resume(0, branchName); }

        /// <summary>
        /// To Stop all the Branches
        /// </summary>
        public void StopAllBranches()
        {
            // Branch names that start with an underscore are never stopped here.
            var branches = GetBranches().Where(p => !p.StartsWith("_"));
            var stoppedBranches = new List<string>();
            foreach (string branchName in branches)
            {
                VIT_BRANCH_STATE branchState = GetBranchState(branchName);
                // Only started, paused and undefined branches get a Stop call; branches in a
                // transition state are left alone.
                if (VIT_BRANCH_STATE.BS_STARTED == branchState ||
                    VIT_BRANCH_STATE.BS_PAUSED == branchState ||
                    branchState == VIT_BRANCH_STATE.BS_UNDEFINED) //All transition states do not need to be stopped
                {
                    DorsaLista.Stop(0, branchName);
                    stoppedBranches.Add(branchName);
                }
            }
            if (stoppedBranches.Count > 0)
            {

                int branchCounter = stoppedBranches.Count;

                // The code waits a fixed 500 ms and checks once, with no retry. A branch counts as
                // stopped if it reports stopped or undefined. For example, three Stop calls with
                // one branch still running afterwards send " 1 DL_Branch(es) active before exit".
                Thread.Sleep(500);
                foreach (string branchName in stoppedBranches)
                {
                    if (VIT_BRANCH_STATE.BS_STOPPED == GetBranchState(branchName) || 
                        GetBranchState(branchName) == VIT_BRANCH_STATE.BS_UNDEFINED)
                    {
                        branchCounter--;
                    }
                }


                if (branchCounter > 0)
                {
                    DlError.NotifyAboutError(string.Format(" {0} DL_Branch(es) active before exit", branchCounter));
                }
            }
        }

        public bool IsTransitionState(VIT_BRANCH_STATE branchState)
        {
            return branchState == VIT_BRANCH_STATE.BS_PAUSING || branchState == VIT_BRANCH_STATE.BS_RESUMING ||
                branchState == VIT_BRANCH_STATE.BS_STARTING || branchState == VIT_BRANCH_STATE.BS_STOPPING;
        }


        public string BranchStateName(VIT_BRANCH_STATE branchState)
        {
            // States without a case, such as BS_INVALID or BS_UNDEFINED, yield an empty string.
            string result = "";
            switch (branchState)
            {
                case VIT_BRANCH_STATE.BS_PAUSED:
                    result = "Paused";
                    break;
                case VIT_BRANCH_STATE.BS_PAUSING:
                    result = "Pausing...";
                    break;
                case VIT_BRANCH_STATE.BS_STARTED:
                    result = "Started";
                    break;
                case VIT_BRANCH_STATE.BS_STARTING:
                    result = "Starting...";
                    break;
                case VIT_BRANCH_STATE.BS_STOPPED:
                    result = "Stopped";
                    break;
                case VIT_BRANCH_STATE.BS_STOPPING:
                    result = "Stopping...";
                    break;
            }
            return result;
        }

        /// <summary>
        /// To subscribe for DL event notifications
        /// </summary>
        public event EventProcessingDelegate EventNotify; 
        public void SubscribeDlEvents()
        {
            // Passes the delegate as it is now; handlers added to EventNotify after this call are
            // not part of the subscription. Unlike the initialize methods, a failure here is
            // traced and thrown but not sent to NotifyAboutError.
            bool result = DorsaLista.SubscribeEvents(EventNotify);
            if (result)
            {
                TraceHelper.Info("Subscribing for DorsaLista events notification is completed");
            }
            else
            {
                TraceHelper.Error("Error while subscribing for DorsaLista events noification.");
            }
            DlError.ThrowExceptionForBoolResult(result);
            _isSubscriptionActive = true;
        }

        public void UnsubscribeDlEvents()
        {
            // Only acts after a successful subscribe, so repeated calls do nothing.
            if (_isSubscriptionActive)
            {
                DorsaLista.UnsubscribeEvents();
                _isSubscriptionActive = false;
                TraceHelper.Info("Unsubscribing from DorsaLista events notification is completed");
            }
        }

        /// <summary>
        /// To get the parameter object value for a given component
        /// </summary>
        /// <param name="component">Name of the component</param>
        /// <param name="parameter">Name of the parameter in string</param>
        /// <param name="value">An Object to get the value</param>
        /// <returns>Boolean value indicating the success or failure of getting the value</returns>
        public bool GetComponentParameter(string component, string parameter, ref object value)
        {
            if (string.IsNullOrWhiteSpace(component) || string.IsNullOrWhiteSpace(parameter))
                return false;
            bool result;
            // The runtime type of the incoming value selects the query. A boxed int reads the
            // integer parameter; anything else, including null, reads the text. On failure value
            // still receives the failure marker: int.MinValue or null.
            if (value is int) // integer value
            {
                int paramValue = DorsaLista.get_ComponentParameter(component, parameter);
                result = (paramValue != int.MinValue);
                value = paramValue;
            }
            else // string value
            {
                string paramString = DorsaLista.get_ComponentParameterText(component, parameter);
                result = (paramString != null);
                value = paramString;
            }
            if (!result)
            {
                DlError.NotifyAboutError(string.Format("Unable to get component parameter. Component: {0}; Parameter: {1}; ", component, parameter));
            }
            return result;
        }

        /// <summary>
        /// To set the parameter object value for a given component
        /// </summary>
        /// <param name="component">Name of the component</param>
        /// <param name="parameter">Name of the parameter in string</param>
        /// <param name="value">An Object to set the value</param>
        /// <returns>Boolean value indicating the success or failure of setting the value</returns>
        public bool SetComponentParameter(string component, string parameter, object value)
        {
	        bool result = false;

	        if (string.IsNullOrWhiteSpace(component) || string.IsNullOrWhiteSpace(parameter))
		        return false;

	        // Only string and int are written. Any other type leaves result false and is reported
	        // as a failure without calling DorsaLista.
	        if (value is string) // string value
	        {
		        result = DorsaLista.put_ComponentParameterText(component, parameter, value.ToString());
	        }
	        else if (value is int) // integer value
	        {
		        result = DorsaLista.put_ComponentParameter(component, parameter, Convert.ToInt32(value));
	        }
	        if (!result)
	        {
                DlError.NotifyAboutError(string.Format("Unable to set component parameter. Component: {0}; Parameter: {1}; Value: {2}", component, parameter, value));
	        }
	        return result;
        }

        public bool CheckComponentExistence(string name)
        {
            if (!IsAssemblyContainerInitialized || string.IsNullOrWhiteSpace(name))
                return false;
            // Segments and components are enumerated with shared cursors that end at an empty
            // string. The method returns on the first matching component name, in any segment.
            for (string segment = DorsaLista.FirstSegment; segment != "";segment = DorsaLista.NextSegment)
            {
                for (string component = DorsaLista.get_FirstComponent(segment); component != ""; component = DorsaLista.NextComponent)
                {
                    if (component == name)
                        return true;
                }
            }
            return false;
        }

        public bool CheckBranchExistence(string name)
        {
            if (!IsAssemblyContainerInitialized || string.IsNullOrWhiteSpace(name))
                return false;
            // List.Contains uses exact, case-sensitive string equality.
            return DorsaLista.Branches.Contains(name);
        }
    }
}
