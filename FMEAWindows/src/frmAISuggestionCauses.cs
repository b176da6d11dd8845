namespace FMEAWindows
{
    /// <summary>
    /// AI suggestion of causes and actions for a failure mode (frmEffect_Cause): the effects form,
    /// which sends the prompt to the AI service and shows the answer, under its own title.
    /// </summary>
    public class frmAISuggestionCauses : frmAISuggestionEffects
    {
        public frmAISuggestionCauses()
        {
            this.Text = "AI Suggestions - Causes and Actions";
        }
    }
}
