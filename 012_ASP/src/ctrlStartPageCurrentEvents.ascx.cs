/*
 * Provides display helpers for a start-page list of current events. For each event it builds a
 * "station / schema" label, a grey HTML-encoded comment from the event type's alias, and an image
 * handler URL from the type's colour, background and labels. IsSickLeaveActive returns a CSS
 * display value from the company's sick-leave setting. Each helper reads related objects of
 * tblEvent, so those must be loaded.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class ctrl_schema_ctrlStartPageCurrentEvents : System.Web.UI.UserControl
{
    protected SchemaManager sm = SchemaManager.Instance;

    public string SchemaId = "";

    public class FakeEventImage
    {
        public string Background { get; set; }
        public string Time { get; set; }
        public string Subject { get; set; }
        public string Desc { get; set; }
        public string Schema { get; set; }
        public string Station { get; set; }
    }

    public string GetLable(tblEvent ev)
    {
		string strResult = "";
		string strSchemaName = ev.tblSchema.name;
		string strStationName = ev.tblSchema.tblStation.name;

		strResult += strStationName + " / ";
		strResult += strSchemaName;

        return strResult;
    }

    public string GetComment(tblEvent ev)
    {
        string strResult = "";

        string strDesc = ev.tblEventType.Alias;

        if (!string.IsNullOrEmpty(strDesc))
        {
            // The alias is HTML-encoded before it is wrapped in markup.
            strResult += "<span style='color:#aaa;'>" + HttpUtility.HtmlEncode(strDesc) + "</span>";
        }

        return strResult;
    }

    public string DrawEventImage(tblEvent evt)
    {
        // The colour and labels are appended without URL encoding; the size is fixed at 110×32.
        string strResult = "static/gfx/event/img/EventImg2.ashx?c=";

        string strBg = "bgE0.png";

        if (!string.IsNullOrEmpty(evt.tblEventType.BgImage)) strBg = evt.tblEventType.BgImage;

        strResult += evt.tblEventType.Color;
        strResult += "&p=" + strBg;
        strResult += "&w=110&h=32";
        strResult += "&s=" + evt.tblEventType.DisplayDateLable;

        // The type's Name is used as the title when it is set, otherwise DisplayDateLable.
        if (!string.IsNullOrEmpty(evt.tblEventType.Name)) strResult += "&t=" + evt.tblEventType.Name;
        else strResult += "&t=" + evt.tblEventType.DisplayDateLable;

        return strResult;
    }

    public string IsSickLeaveActive()
    {
        tblCompanySettingsMapping csm = Ixnerix.BusinessLogic.CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Ixnerix.Common.Constants.CompanySettings.SickLeave);

        if (csm != null)
        {
            // Returns block only when the setting exists and its nullable flag is true; a missing
            // setting or a null value gives none.
            if (csm.val_bool != null && csm.val_bool.Value)
                return "block";
        }

        return "none";
    }
}
