/*
 * Builds an admin panel made of a navigation row of five link buttons (Settings, Site, Menu, Page,
 * Update), followed by five hidden panels that each host one child user control of the matching
 * kind. Every link button is wired to its own click handler in the base AdminPanel class, and
 * every button, panel and child control is stored in a base-class field, which is how that code
 * reaches them. FrameworkInitialize runs __BuildControlTree, which calls one builder per top-level
 * control; each panel builder in turn calls the builder for its child before adding it. Nothing
 * here makes a panel visible, so all five start hidden whenever the control is built.
 */
namespace GUI {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using AjaxControlToolkit;
    using WebChart;
    using System.Data.SqlClient;
    using System.Data.Odbc;
    using System.Data.OleDb;
    using MELVALINFound.Function;
    using MELVALINFound;
    using MELVALIN;
    using MELVALINWeb.Function;
    using MELVALINWeb;
    using Microsoft.WindowsAzure.StorageClient;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class AdminPanel : MELVALIN.Site.Admin2.Ctrl.AdminPanel {
        
        /// <summary>
        /// Shared by every instance in the application domain; set to true on the first
        /// construction, after which the constructor's branch is skipped.
        /// </summary>
        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public AdminPanel() {
            // Relative paths in this control resolve from the _old folder named here, not from the
            // GUI namespace the class sits in.
            this.AppRelativeVirtualPath = "~/_old/AdminPanel.ascx";
            if ((global::GUI.AdminPanel.@__initialized == false)) {
                global::GUI.AdminPanel.@__initialized = true;
            }
        }

        /// <summary>
        /// Casts the request's profile to DefaultProfile; the explicit cast throws
        /// InvalidCastException if the configured profile object is of another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Gives this control direct access to the HttpApplication that is handling the current
        /// request.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControllBtnSettings() {
            global::System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.LinkButton();
            // Each link-button builder follows the same steps: store the button in its base field,
            // apply the theme skin, then set the ID, caption and click handler. The five builders
            // differ only in names, captions and handlers, so a new navigation entry follows this
            // shape.
            this.lBtnSettings = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lBtnSettings";
            @__ctrl.Text = "Settings";
            // On a freshly created button the removal finds nothing to remove; the pair leaves
            // exactly one lBtnSettings_Click subscription.
            @__ctrl.Click -= new System.EventHandler(this.lBtnSettings_Click);
            @__ctrl.Click += new System.EventHandler(this.lBtnSettings_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControllBtnSite() {
            global::System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.LinkButton();
            this.lBtnSite = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lBtnSite";
            @__ctrl.Text = "Site";
            // Each of the five buttons has its own distinct handler, so a click on Site raises
            // lBtnSite_Click and none of the others.
            @__ctrl.Click -= new System.EventHandler(this.lBtnSite_Click);
            @__ctrl.Click += new System.EventHandler(this.lBtnSite_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControllBtnMenu() {
            global::System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.LinkButton();
            this.lBtnMenu = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lBtnMenu";
            @__ctrl.Text = "Menu";
            @__ctrl.Click -= new System.EventHandler(this.lBtnMenu_Click);
            @__ctrl.Click += new System.EventHandler(this.lBtnMenu_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControllBtnPage() {
            global::System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.LinkButton();
            this.lBtnPage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lBtnPage";
            @__ctrl.Text = "Page";
            @__ctrl.Click -= new System.EventHandler(this.lBtnPage_Click);
            @__ctrl.Click += new System.EventHandler(this.lBtnPage_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControllBtnUpdate() {
            global::System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.LinkButton();
            this.lBtnUpdate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lBtnUpdate";
            @__ctrl.Text = "Update";
            // lBtnUpdate is the navigation link that sits in the top row; it is a different
            // control from the btnUpload button inside the update form, and each has its own
            // handler.
            @__ctrl.Click -= new System.EventHandler(this.lBtnUpdate_Click);
            @__ctrl.Click += new System.EventHandler(this.lBtnUpdate_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP._old_ctrlsettings_ascx __BuildControlctrlSettings() {
            global::ASP._old_ctrlsettings_ascx @__ctrl;
            @__ctrl = new global::ASP._old_ctrlsettings_ascx();
            // The child is stored in its field, then tied to the hosting page through
            // InitializeAsUserControl before it is named, since a user control created with new
            // has no page until that call.
            this.ctrlSettings = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ctrlSettings";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlSettings() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlSettings = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSettings";
            // Starting hidden means neither the panel nor the ctrlSettings control inside it
            // renders until code sets Visible to true; hidden controls still sit in the tree and
            // keep their field references.
            @__ctrl.Visible = false;
            global::ASP._old_ctrlsettings_ascx @__ctrl1;
            // The child is built and placed inside the panel, so the panel's visibility governs
            // it: while the panel is hidden the child renders nothing.
            @__ctrl1 = this.__BuildControlctrlSettings();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // AddParsedSubObject puts the child into the panel's Controls collection, making the
            // panel its parent rather than this control.
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP._old_ctrlsite_ascx __BuildControlctrlSite1() {
            global::ASP._old_ctrlsite_ascx @__ctrl;
            @__ctrl = new global::ASP._old_ctrlsite_ascx();
            // Same pattern as ctrlSettings; the field carries a 1 suffix, so base-class code
            // reaches this control as ctrlSite1.
            this.ctrlSite1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ctrlSite1";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlSite() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlSite = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlSite";
            // Hidden like the other four panels, so the site control inside stays out of the
            // output until Visible is set to true.
            @__ctrl.Visible = false;
            global::ASP._old_ctrlsite_ascx @__ctrl1;
            @__ctrl1 = this.__BuildControlctrlSite1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP._old_ctrlmenu_ascx __BuildControlctrlMenu1() {
            global::ASP._old_ctrlmenu_ascx @__ctrl;
            @__ctrl = new global::ASP._old_ctrlmenu_ascx();
            // Stored as ctrlMenu1 in the base class before being tied to the page and named.
            this.ctrlMenu1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ctrlMenu1";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlMenu() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlMenu = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlMenu";
            @__ctrl.Visible = false;
            global::ASP._old_ctrlmenu_ascx @__ctrl1;
            @__ctrl1 = this.__BuildControlctrlMenu1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP._old_ctrlpage_ascx __BuildControlctrlPage() {
            global::ASP._old_ctrlpage_ascx @__ctrl;
            @__ctrl = new global::ASP._old_ctrlpage_ascx();
            // Stored as ctrlPage; unlike the site, menu and update children, this field name has
            // no numeric suffix.
            this.ctrlPage = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ctrlPage";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlPage() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlPage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlPage";
            @__ctrl.Visible = false;
            global::ASP._old_ctrlpage_ascx @__ctrl1;
            @__ctrl1 = this.__BuildControlctrlPage();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP._old_ctrlupdate_ascx __BuildControlctrlUpdate1() {
            global::ASP._old_ctrlupdate_ascx @__ctrl;
            // The Update panel hosts an instance of _old_ctrlupdate_ascx, the upload form with the
            // Gui and Code file pickers and its own Update button, stored here as ctrlUpdate1.
            @__ctrl = new global::ASP._old_ctrlupdate_ascx();
            this.ctrlUpdate1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ctrlUpdate1";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Panel __BuildControlpnlUpdate() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlUpdate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlUpdate";
            // Like the others, hidden: the upload form inside renders only once Visible is set to
            // true, so its own Update button cannot be clicked from the browser until then.
            @__ctrl.Visible = false;
            global::ASP._old_ctrlupdate_ascx @__ctrl1;
            @__ctrl1 = this.__BuildControlctrlUpdate1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::GUI.AdminPanel @__ctrl) {
            // Add order is render order: an opening div, the five link buttons separated by
            // literal whitespace, the version label and closing div, then the five panels in the
            // same order as the buttons. By default only the literals and link buttons show, since
            // every panel starts hidden.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<div>\r\n"));
            global::System.Web.UI.WebControls.LinkButton lBtnSettings1 = this.__BuildControllBtnSettings();
            @__parser.AddParsedSubObject(lBtnSettings1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  \r\n"));
            global::System.Web.UI.WebControls.LinkButton lBtnSite1 = this.__BuildControllBtnSite();
            @__parser.AddParsedSubObject(lBtnSite1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  \r\n"));
            global::System.Web.UI.WebControls.LinkButton lBtnMenu1 = this.__BuildControllBtnMenu();
            @__parser.AddParsedSubObject(lBtnMenu1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  \r\n"));
            global::System.Web.UI.WebControls.LinkButton lBtnPage1 = this.__BuildControllBtnPage();
            @__parser.AddParsedSubObject(lBtnPage1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  \r\n"));
            global::System.Web.UI.WebControls.LinkButton lBtnUpdate1 = this.__BuildControllBtnUpdate();
            @__parser.AddParsedSubObject(lBtnUpdate1);
            // The version label is fixed literal text in the navigation row, so changing it means
            // changing this string.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  \r\n Version:0.1.1\r\n</div>\r\n\r\n"));
            global::System.Web.UI.WebControls.Panel pnlSettings1 = this.__BuildControlpnlSettings();
            @__parser.AddParsedSubObject(pnlSettings1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            global::System.Web.UI.WebControls.Panel pnlSite1 = this.__BuildControlpnlSite();
            @__parser.AddParsedSubObject(pnlSite1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            global::System.Web.UI.WebControls.Panel pnlMenu1 = this.__BuildControlpnlMenu();
            @__parser.AddParsedSubObject(pnlMenu1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            global::System.Web.UI.WebControls.Panel pnlPage1 = this.__BuildControlpnlPage();
            @__parser.AddParsedSubObject(pnlPage1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            global::System.Web.UI.WebControls.Panel pnlUpdate1 = this.__BuildControlpnlUpdate();
            @__parser.AddParsedSubObject(pnlUpdate1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        override protected void FrameworkInitialize() {
            // Base initialisation runs before the tree is built; after this call every field
            // filled by the builders, including the five child user controls, is set, so later
            // handlers can rely on them.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
