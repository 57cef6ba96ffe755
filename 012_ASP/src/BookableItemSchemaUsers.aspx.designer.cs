using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Ajax_taxi_BookableItemSchemaUsers {

    protected global::ctrl_taxi_ctrlSchemaTaxiUsers ctrlTaxiUsersSchema1;
}
