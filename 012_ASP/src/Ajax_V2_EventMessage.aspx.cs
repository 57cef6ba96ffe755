/*
 * Reads a message id and a date from the query string and exposes them through public fields. The
 * date keeps only slashes changed to dashes and is stored when not blank; the id is parsed and
 * used to load a schema message, whose id and text fill CurrentMessageId and CurrentMessage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_V2_EventMessage : System.Web.UI.Page
{
    public int CurrentMessageId;
    public string CurrentMessage = string.Empty;
    public string SingleUserId = string.Empty;

    private string _tbMessage = string.Empty;
    public string TbMessage { 
                            get { return _tbMessage; } 
                            // The setter HTML-attribute-encodes, so the getter returns encoded
                            // text; setting an already encoded value encodes it again, e.g.
                            // "&amp;" becomes "&amp;amp;".
                            set { _tbMessage = HttpUtility.HtmlAttributeEncode(value); } }
    
    public string StartDate;
    protected void Page_Load(object sender, EventArgs e)
    {

        SchemaMessageManager schemaMessageManager = new SchemaMessageManager();
        string mId = Request.QueryString["mId"];
        // A missing parameter becomes an empty string, leaving StartDate null; a value like
        // "a/b/c" is stored as "a-b-c".
        string date = (Request.QueryString["date"] ?? string.Empty).Replace("/", "-");
        string message = Request.QueryString["message"];

        if (!string.IsNullOrWhiteSpace(date))
        {
            StartDate = date;
        }

        tblSchemaMessage m = null;
        if (!string.IsNullOrEmpty(mId))
        {
            int mid;
            // A non-numeric id leaves mid at 0, and message 0 is still looked up.
            int.TryParse(mId, out mid);
            m = schemaMessageManager.RetriveMessage(mid);
        }

        if (m != null)
        {
            CurrentMessageId = m.pkId;
            CurrentMessage = m.message;
        }
    }

   
}
