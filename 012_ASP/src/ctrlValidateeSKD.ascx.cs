/*
 * On every load, validates a fixed XML file in the control's tempXMLFiles folder against its DTD.
 * It collects a line for each node read and each validation message into debugSTring. isValid is
 * set true at the start of each load and cleared by the handler on the first validation error.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Xml;
using System.Xml.Schema;

public partial class ctrl_salary_eSKD_ctrlValidateeSKD : System.Web.UI.UserControl
{
    public string debugSTring = "";
    public bool isValid = false;

    public void MyValidationEventHandler(object sender, ValidationEventArgs args)
    {
        isValid = false;
        // Validation errors do not stop reading. Each message is appended, and the flag stays
        // false.
        debugSTring += "Validation event\n" + args.Message + "\n";
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        isValid = true;
        XmlTextReader r = new XmlTextReader(Server.MapPath(TemplateSourceDirectory + "/tempXMLFiles/agexempel_v3.xml"));
        XmlValidatingReader v = new XmlValidatingReader(r);
        v.ValidationType = ValidationType.DTD;

        v.ValidationEventHandler += new ValidationEventHandler(MyValidationEventHandler);

        try
        {
            // Each node adds its line, position, name and value, so the trace covers the whole
            // document.
            while (v.Read())
            {
                debugSTring += "Line: " + v.LineNumber + ", Pos: " + v.LinePosition + " , Name: " + v.Name + " , Value: " + v.Value + System.Environment.NewLine;
            }

            v.Close();
        }
        catch (Exception)
        {
            // The reader is closed on both paths. Errors such as malformed XML are rethrown to the
            // page.
            v.Close();
            throw;
        }
    }
      
}
