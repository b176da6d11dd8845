namespace FMEAWindows
{
    /// <summary>
    /// AI suggestion of causes and actions for a failure mode (frmEffect_Cause): the effects form
    /// under its own title, as no suggestion service is available either.
    /// </summary>
    public class frmAISuggestionCauses : frmAISuggestionEffects
    {
        public frmAISuggestionCauses()
        {
            this.Text = "AI Suggestions - Causes and Actions";
        }
    }
}
