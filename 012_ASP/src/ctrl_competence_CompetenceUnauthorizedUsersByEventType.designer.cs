//------------------------------------------------------------------------------
// Control fields of ctrl_competence_CompetenceUnauthorizedUsersByEventType (the markup at ~/ctrl/competence/CompetenceUnauthorizedUsersByEventType.aspx).
//------------------------------------------------------------------------------

public partial class ctrl_competence_CompetenceUnauthorizedUsersByEventType
{
    protected global::System.Web.UI.WebControls.Repeater repCompEvents;
}
