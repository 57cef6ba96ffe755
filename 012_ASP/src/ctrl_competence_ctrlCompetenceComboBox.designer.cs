//------------------------------------------------------------------------------
// Control fields of ctrl_competence_ctrlCompetenceComboBox (the markup at ~/ctrl/competence/ctrlCompetenceComboBox.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_competence_ctrlCompetenceComboBox
{
    protected global::System.Web.UI.WebControls.Repeater repComboboxCompetences;
}
