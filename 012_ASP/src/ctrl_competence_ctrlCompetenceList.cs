/*
 * User control that lists the current company's competences sorted by name and keeps the user's
 * selection in a hidden field as a comma-separated id string. The markup calls Checked for each
 * row to pre-check boxes that match that string. UnSelectedCompetencesIds is worked out by
 * subtracting the selected ids from every competence id.
 */
using System;
using System.Data;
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

public partial class ctrl_competence_ctrlCompetenceList : System.Web.UI.UserControl
{
    private List<tblCompetence> _competences;

    private string _selectedCompetencesIds;

    /// <summary>
    /// On Page Loading
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Fill competence list
        repCompetence.DataSource = Competences;
        repCompetence.DataBind();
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

                // When the field is null, each read of this property loads and sorts the list
                // again.
                return CompetenceManager.ListAllCompetence(IxbeDex.CurrentUser.CompanyId).OrderBy(a => a.competenceName).ToList();
            }
            catch (Exception ex)
            {
                Ixnerix.DataAccessLayer.DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_competence_ctrlCompetenceList", "Competences", ex, new object[] { });
            }
             
            // Reached only after a logged exception; returns the field's value, which can be null.
            return _competences;  
        }
    }

    /// <summary>
    /// Seperator "," for every selected competency
    /// </summary>
    public string SelectedCompetencesIds
    {
        // The hidden field holds ids like "4,7" and keeps the selection across postbacks.
        get { return hfctrlCompetenceListSelectCompIds.Value; }
        set { hfctrlCompetenceListSelectCompIds.Value = value; }
    }


    /// <summary>
    /// Seperator "," for every competencies that are not selected
    /// </summary>
    public string UnSelectedCompetencesIds
    {
        get
        {
            //Retrive selected competences
            string _seleced = SelectedCompetencesIds;

            //Retrive all competences
            var _allUsers = Competences;

            //Make list
            List<string> _selelectedList = _seleced.Split(',').ToList();
            // Ids are compared as strings, so "7" and " 7" differ.
            List<string> _allUsersList = new List<string>();

            // Except also removes duplicates; with all ids {1,2,3} and selected "2", the result is
            // "1,3". An empty selection splits to [""], so all ids come back.
            foreach (var comp in _allUsers)
                _allUsersList.Add(comp.pkId.ToString());

            //get differences -> unselected competences
            var _usersListFalse = _allUsersList.Except(_selelectedList).ToList();

            //Unselected string
            return string.Join(",", _usersListFalse);
        }
    }

    

    /// <summary>
    /// Retrive css checked state
    /// </summary>
    /// <param name="compId"></param>
    public string Checked(Object compId)
    {
        try
        {
            // An empty or blank selection skips the split, so nothing is checked.
            if (!string.IsNullOrWhiteSpace(SelectedCompetencesIds))
            {
                // Needs an exact token match: with "4,7", compId 7 gives the checked attribute,
                // but with "4, 7" it does not.
                if (SelectedCompetencesIds.Split(',').Contains(compId.ToString()))
                    return "checked=\"checked\"";
            }
        }
        catch (Exception ex)
        {
            // A null compId throws on ToString, is logged here, and leaves the box unchecked.
            Ixnerix.DataAccessLayer.DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_user_ctrlUserSelectList", "Checked", ex, new object[] { compId });
        }

        return "";
    }


}
