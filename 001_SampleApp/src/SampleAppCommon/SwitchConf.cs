using dlCsharpShell;
using TraceClient;

namespace SampleAppCommon
{
    /// <summary>
    /// A switch of ancillary data (SwitchAnc, SwitchKlv) that follows the commands of a storage or streamer:
    /// the control codes are posted to the switch branch named by the attribute 'Branch' of its node.
    /// </summary>
    public class SwitchConf
    {
        private readonly DlHelper dlHelper;

        /// <summary>
        /// Gets the name of the switch branch.
        /// </summary>
        public string BranchName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the switch branch is configured and exists.
        /// </summary>
        public bool IsConfigured
        {
            // Queried on every access, not cached; Streamer checks it once, right after
            // construction.
            get { return dlHelper.CheckBranchExistence(BranchName); }
        }

        public SwitchConf(DlHelper dlHelper, ConfigSetting switch_cs)
        {
            this.dlHelper = dlHelper;
            BranchName = switch_cs.GetAttribute("Branch");
        }

        /// <summary>
        /// Posts a control code to the switch branch.
        /// </summary>
        /// <param name="code">Control code</param>
        /// <returns>True on success</returns>
        public bool SwitchBranchCmd(VIT_CONTROL_CODE code)
        {
            // lReturnParameter starts at 0 because the command is passed by ref and can be filled
            // in by the call.
            var cmd = new DL_CONTROL_COMMAND_MNG
            {
                strBranch = BranchName,
                lControlCode = (int)code,
                lReturnParameter = 0
            };
            bool result = dlHelper.DorsaLista.PostAndExecuteCommand(ref cmd);
            if (result)
                TraceHelper.Write(TraceInfoLevel.INFO, string.Format("Switch '{0}': {1}", BranchName, code));
            else
                TraceHelper.Write(TraceInfoLevel.ERROR, string.Format("Error while switching '{0}': {1}", BranchName, code));
            // A failure is traced here; Streamer ignores the returned value.
            return result;
        }
    }
}
