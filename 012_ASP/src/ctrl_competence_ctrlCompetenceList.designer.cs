//------------------------------------------------------------------------------
// Control fields of ctrl_competence_ctrlCompetenceList (the markup at ~/ctrl/competence/ctrlCompetenceList.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_competence_ctrlCompetenceList
{
    protected global::System.Web.UI.WebControls.HiddenField hfctrlCompetenceListSelectCompIds;
    protected global::System.Web.UI.WebControls.Repeater repCompetence;
}
