/*
 * Serves tooltip text for the key given in the t query parameter. Each request builds a
 * case-insensitive dictionary from three fixed entries plus localized texts, looked up in Swedish
 * as key + ".tooltip". A matching key gets its text written and the response ended. An unknown or
 * missing key is logged and answered with an encoded "missing key:" message.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;

public partial class Ajax_tooltip : System.Web.UI.Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Lets clients cache a tooltip response for an hour.
        Response.Cache.SetExpires(DateTime.Now.AddMinutes(60));
        // These three texts are fixed rather than taken from DictionaryManager.
        tooltips.Add("schemaForm1", "toolTip till schema form1<br>test1");
        tooltips.Add("schemaform2", "toolTip till schema form2<br>test2");
        tooltips.Add("schemaform3", "toolTip till schema form2<br>test3");

        // Because of the dictionary's comparer, any casing finds the same entry, e.g.
        // "CTRLEDITUSERS.TBEMAIL" and "ctrlEditUsers.tbEmail".
        AddTooltips("ctrlEditUsers.tbFirstname");
        AddTooltips("ctrlEditUsers.tbLastname");
        AddTooltips("ctrlEditUsers.tbEmail");
        AddTooltips("ctrlEditUsers.tbCellPhone");
        AddTooltips("ctrlEditUsers.tbUsername");
        AddTooltips("ctrlEditUsers.tbPassword");
        AddTooltips("ctrlEditUsers.ddlStaffGroup");
        AddTooltips("ctrlEditUsers.tbNewEmployeeGroup");
        AddTooltips("ctrlEditUsers.tbHourSalery");
        AddTooltips("ctrlEditUsers.chkBxActive");
        AddTooltips("ctrlEditUsers.ddlLevel");
        AddTooltips("ctrlEditUsers.btnSendLogin");
        AddTooltips("ctrlEditUsers.tbComments");

        //edit usergroup
        AddTooltips("ctrlEditUserGroups2.tbName");
        AddTooltips("ctrlEditUserGroups2.tbAlias");


        //station
        AddTooltips("ctrlEditStation.tbName");
        AddTooltips("ctrlEditStation.tbAlias");
        AddTooltips("ctrlEditStation.economyGroups");

        //schema create
        AddTooltips("ctrlEditSchema2.ddlStation");
        AddTooltips("ctrlEditSchema2.tbNewStation");
        AddTooltips("ctrlEditSchema2.tbName");
        AddTooltips("ctrlEditSchema2.repGroups");
        AddTooltips("ctrlEditSchema2.tbAlias");
        AddTooltips("ctrlEditSchema2.ddlUnit");
        AddTooltips("ctrlEditSchema2.tbNewUnit");
        AddTooltips("ctrlEditSchema2.tbDay1Prc");

        //eventtype creaet
        AddTooltips("ctrlEventType.tbName");
        AddTooltips("ctrlEventType.tbAlias");
        AddTooltips("ctrlEventType.tbColor");
        AddTooltips("ctrlEventType.rbBgImage");
        AddTooltips("ctrlEventType.timePickerStart");
        AddTooltips("ctrlEventType.timePickerEnd");
        AddTooltips("ctrlEventType.tbBrake");

        //ctrledit schemarules
        AddTooltips("ctrlEditSchemaRules.tbName");
        AddTooltips("ctrlEditSchemaRules.tbCalOrder");
        AddTooltips("ctrlEditSchemaRules.tbAlias");
        AddTooltips("ctrlEditSchemaRules.cbDay1");
        AddTooltips("ctrlEditSchemaRules.tpTimeStart1");
        AddTooltips("ctrlEditSchemaRules.tpTimeEnd1");
        AddTooltips("ctrlEditSchemaRules.ddlCompensationType");
        AddTooltips("ctrlEditSchemaRules.tbCompensation");

        //ctrleditunit
        AddTooltips("ctrlEditUnit.tbName");
        AddTooltips("ctrlEditUnit.tbAlias");
        AddTooltips("ctrlEditUnit.Timespan");


        AddTooltips("CtrlStartPageAdmin.Explain");

        AddTooltips("ctrlSchemaRulesDisplay.Omsmal");
        AddTooltips("ctrlSchemaRulesDisplay.Pkost");

        AddTooltips("ctrlEventType.cbSaveAddTemplate");

        AddTooltips("ctrlEditUnit.ddlSortOrder");

        AddTooltips("ctrlEditUsers.advancedSalaryBtn");
        AddTooltips("ctrleventtype.tpbrakestarttime");

        AddTooltips("ctrleditusers.tbaltemployeetax");
        AddTooltips("ctrlEditUsers.tbExternalEmployeeNumber");

        AddTooltips("ctrlSchemaType.UserTotal");
        AddTooltips("ctrlSchemaType.UserTotal.NoAck");
        AddTooltips("ctrlEventType.chkBxActive");

        AddTooltips("ctrlEditUsers.tbPersonalNumber");


        string key = Request.QueryString["t"];
        if (!string.IsNullOrEmpty(key))
        {
            key = key.ToLower();
            if (tooltips.ContainsKey(key))
            {
                Response.Write(tooltips[key]);
                // Response.End stops the request here, so the logging below runs only when no
                // tooltip matched.
                Response.End();
            }
        }
        // An absent t parameter also reaches this point and is logged without a key.
        ErrorLogManager.Instance.Log("Ajax_tooltip", "Tooltip missing key:" + key);
        // The key is HTML-encoded because it echoes request input back into the response.
        Response.Write("missing key:" + HttpUtility.HtmlEncode(key));
    }
    /// <summary>
    /// Initialized at construction, so it exists before Page_Load fills it even though it is
    /// declared after it.
    /// </summary>
    private Dictionary<string, string> tooltips = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

    private void AddTooltips(string key, string languageCode)
    {
        try
        {
            // Any exception, such as a duplicate key or a failed lookup, is swallowed, so that key
            // simply has no tooltip.
            tooltips.Add(key, DictionaryManager.GetDictionary(key + ".tooltip", languageCode));
        }
        catch
        {

        }
    }

    private void AddTooltips(string key)
    {
        // Every tooltip is requested with the "sv" language code.
        AddTooltips(key, "sv");
    }
}
