//------------------------------------------------------------------------------
// Control fields of ctrl_competence_CompetenceUnauthorizedUserEvents (the markup at ~/ctrl/competence/CompetenceUnauthorizedUserEvents.aspx).
//------------------------------------------------------------------------------

public partial class ctrl_competence_CompetenceUnauthorizedUserEvents
{
    protected global::System.Web.UI.WebControls.Repeater repCompEvents;
}
