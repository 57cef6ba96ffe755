using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class Ajax_taxi_StatisticsStaffById {

    protected global::ctrl_user_ctrlUserSchema CtrlUserSchema1;
}
