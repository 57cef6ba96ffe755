/*
 * Builds an upload form with two file pickers, labelled Gui and Code, and an Update button whose
 * click runs btnUpload_Click from the base ctrlUpdate class. FrameworkInitialize calls
 * __BuildControlTree, which calls one builder per control and adds each result, with the literal
 * markup between them, in render order. Each builder stores its new control in the matching
 * base-class field (ulGui, ulDll, btnUpload), so the click handler in the base class works with
 * the same instances that appear in the tree.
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
    public class _old_ctrlupdate_ascx : MELVALIN.Site.Admin2.Ctrl.ctrlUpdate {
        
        /// <summary>
        /// Shared by every instance in the application domain; it flips to true on the first
        /// construction and stays true, so the branch in the constructor runs only once.
        /// </summary>
        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public _old_ctrlupdate_ascx() {
            // Records which markup path this control stands for; relative paths used by the
            // control are resolved against the folder named here.
            this.AppRelativeVirtualPath = "~/_old/ctrlUpdate.ascx";
            if ((global::ASP._old_ctrlupdate_ascx.@__initialized == false)) {
                global::ASP._old_ctrlupdate_ascx.@__initialized = true;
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
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.FileUpload __BuildControlulGui() {
            global::System.Web.UI.WebControls.FileUpload @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.FileUpload();
            // The field is set first so base-class code holds the very FileUpload that is added to
            // the tree; the theme skin is applied before the ID and any other property, so values
            // set afterwards win over the skin.
            this.ulGui = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ulGui";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.FileUpload __BuildControlulDll() {
            global::System.Web.UI.WebControls.FileUpload @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.FileUpload();
            this.ulDll = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ulDll";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Button __BuildControlbtnUpload() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnUpload = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnUpload";
            @__ctrl.Text = "Update";
            // On a freshly created button the removal finds nothing to remove; the pair leaves
            // exactly one btnUpload_Click subscription.
            @__ctrl.Click -= new System.EventHandler(this.btnUpload_Click);
            @__ctrl.Click += new System.EventHandler(this.btnUpload_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP._old_ctrlupdate_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Children are added in reading order, and that order is the render order: the Gui
            // label, the ulGui picker, the Code label, the ulDll picker, then the button.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\nGui<br />\r\n"));
            global::System.Web.UI.WebControls.FileUpload ulGui1 = this.__BuildControlulGui();
            @__parser.AddParsedSubObject(ulGui1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  <br />\r\nCode<br />\r\n"));
            global::System.Web.UI.WebControls.FileUpload ulDll1 = this.__BuildControlulDll();
            @__parser.AddParsedSubObject(ulDll1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  <br />\r\n"));
            global::System.Web.UI.WebControls.Button btnUpload1 = this.__BuildControlbtnUpload();
            @__parser.AddParsedSubObject(btnUpload1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  "));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        override protected void FrameworkInitialize() {
            // Base initialisation runs first; building the tree here means ulGui, ulDll and
            // btnUpload are non-null before any later page event or the click handler touches
            // them.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
