#pragma warning disable 1591

#pragma warning disable 0169

#pragma warning disable 0219

    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    ///ctrl_reports_ctrlFlexSaldoReport
    ///</summary>
    public partial class ctrl_reports_ctrlFlexSaldoReport : System.Web.UI.UserControl, System.Web.UI.IPostBackEventHandler {
        
        /// <summary>
        ///tbDateStart control.
        ///</summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        ///</remarks>
        protected global::System.Web.UI.WebControls.TextBox tbDateStart;
        
        /// <summary>
        ///tbDateEnd control.
        ///</summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        ///</remarks>
        protected global::System.Web.UI.WebControls.TextBox tbDateEnd;
        
        /// <summary>
        ///ddlOrderBy control.
        ///</summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        ///</remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlOrderBy;
        
        /// <summary>
        ///hfLoadUser control.
        ///</summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        ///</remarks>
        protected global::System.Web.UI.WebControls.HiddenField hfLoadUser;
        
        /// <summary>
        ///repCurrentUserList control.
        ///</summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        ///</remarks>
        protected global::System.Web.UI.WebControls.Repeater repCurrentUserList;
        
        /// <summary>
        ///repEventList control.
        ///</summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        ///</remarks>
        protected global::System.Web.UI.WebControls.Repeater repEventList;
        
        /// <summary>
        ///phHasDates control.
        ///</summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        ///</remarks>
        protected global::System.Web.UI.WebControls.PlaceHolder phHasDates;
        
        /// <summary>
        ///phEmptyList control.
        ///</summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        ///</remarks>
        protected global::System.Web.UI.WebControls.PlaceHolder phEmptyList;
        
        /// <summary>
        ///ucctrlManualFlexSaldoReport control.
        ///</summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        ///</remarks>
        protected global::ctrl_manual_ctrlManualFlextime ucctrlManualFlexSaldoReport;
        
        /// <summary>
        ///phSchemasExist control.
        ///</summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        ///</remarks>
        protected global::System.Web.UI.WebControls.PlaceHolder phSchemasExist;
        
        /// <summary>
        ///phNoSchemaExist control.
        ///</summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        ///</remarks>
        protected global::System.Web.UI.WebControls.PlaceHolder phNoSchemaExist;
    }
#pragma warning restore 1591
