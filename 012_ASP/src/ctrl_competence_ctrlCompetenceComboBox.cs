/*
 * User control that binds every competence of the current user's company to a combo box repeater
 * when the page loads. The Competences property returns the cached field when it is set, and
 * otherwise loads the list from the business layer.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;

public partial class ctrl_competence_ctrlCompetenceComboBox : System.Web.UI.UserControl
{
    private List<tblCompetence> _competences;

    /// <summary>
    /// On Page Loading
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Fill competence list
        repComboboxCompetences.DataSource = Competences;
        repComboboxCompetences.DataBind();
    }


    /// <summary>
    /// Get competence Id list
    /// </summary>
    private List<tblCompetence> Competences
    {
        get
        {
            try
            {
                if (_competences != null)
                    return _competences;

	            // The list is not sorted here, so items appear in the order the business layer
	            // returns them.
	            return CompetenceManager.ListAllCompetence(IxbeDex.CurrentUser.CompanyId).ToList();
            }
            catch (Exception ex)
            {
                Ixnerix.DataAccessLayer.DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_competence_ctrlCompetenceComboBox", "Competences", ex, new object[] { });
            }
             
            // Reached only after a logged exception, so the caller gets the field's current value,
            // which can be null.
            return _competences;  
        }
    }
}
