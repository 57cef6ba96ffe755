//------------------------------------------------------------------------------
// Control fields of ctrl_schema_ctrlSchemaRulesDispaly (the markup at ~/ctrl/schema/ctrlSchemaRulesDispaly.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_schema_ctrlSchemaRulesDispaly
{
    protected global::System.Web.UI.WebControls.Repeater repRules;
}
