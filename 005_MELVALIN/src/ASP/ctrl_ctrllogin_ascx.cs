/*
 * Builds a login form of a username box, a masked password box and a Login button, and wires the
 * button to btnLogin_Click from the base ctrlLogin class. The first instance constructed loads a
 * string resource into a static field that all later instances share. FrameworkInitialize then
 * attaches that resource to each instance before building its control tree. Builder methods store
 * each control in its base-class field, so base-class code reaches the typed username and password
 * through tbUsername and tbPassword.
 */
namespace ASP {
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
    public class ctrl_ctrllogin_ascx : MELVALIN.Site.Admin2.Ctrl.ctrlLogin {
        
        /// <summary>
        /// Static, so the one-time branch in the constructor runs once per application domain, not
        /// once per request.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the resource read on first construction; because it is static, every later
        /// instance reuses the same object instead of reading it again.
        /// </summary>
        private static object @__stringResource;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public ctrl_ctrllogin_ascx() {
            this.AppRelativeVirtualPath = "~/Ctrl/ctrlLogin.ascx";
            // Only the first construction reads the resource; later ones find the flag true and
            // skip past, relying on the value already stored.
            if ((global::ASP.ctrl_ctrllogin_ascx.@__initialized == false)) {
                global::ASP.ctrl_ctrllogin_ascx.@__stringResource = this.ReadStringResource();
                global::ASP.ctrl_ctrllogin_ascx.@__initialized = true;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.TextBox __BuildControltbUsername() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            // Storing the box in the base-class field is what lets base-class code read the typed
            // username; the skin is applied before the ID so explicit settings take priority.
            this.tbUsername = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tbUsername";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.TextBox __BuildControltbPassword() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            // The password box uses the Password TextMode, so it renders as a masked input whose
            // value is not written back into the page.
            @__ctrl.TextMode = global::System.Web.UI.WebControls.TextBoxMode.Password;
            // Assigned to tbPassword, the field through which base-class code reaches this box.
            this.tbPassword = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tbPassword";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Button __BuildControlbtnLogin() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnLogin = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnLogin";
            @__ctrl.Text = "Login";
            // On a new button the removal does nothing; the pair leaves a single btnLogin_Click
            // subscription, so one click raises the handler once.
            @__ctrl.Click -= new System.EventHandler(this.btnLogin_Click);
            @__ctrl.Click += new System.EventHandler(this.btnLogin_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.ctrl_ctrllogin_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Render order follows add order: the Username label and box, the Password label and
            // box, then the button, all inside one div whose opening and closing tags are split
            // across the first and last literals.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div>\r\n        Username"));
            global::System.Web.UI.WebControls.TextBox tbUsername1 = this.__BuildControltbUsername();
            @__parser.AddParsedSubObject(tbUsername1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" <br />\r\n        Password"));
            global::System.Web.UI.WebControls.TextBox tbPassword1 = this.__BuildControltbPassword();
            @__parser.AddParsedSubObject(tbPassword1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" <br />\r\n        "));
            global::System.Web.UI.WebControls.Button btnLogin1 = this.__BuildControlbtnLogin();
            @__parser.AddParsedSubObject(btnLogin1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("      \r\n    </div>"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        override protected void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The shared resource loaded in the constructor has to be attached to this instance
            // before the tree is built, so this call comes between base initialisation and
            // __BuildControlTree.
            this.SetStringResourcePointer(global::ASP.ctrl_ctrllogin_ascx.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
