/*
 * Connects the Database user control's markup path to its code-behind class and prepares it for
 * rendering. The first instance reads the control's string resource into static fields that every
 * later instance shares. FrameworkInitialize then passes that resource to the base class before
 * building the child tree, which this control leaves empty.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using MELVALIN;
    using MELVALIN.Site;
    using MELVALIN.Site.Admin2.MELVALINLanguage;
    using System.Web.Security.AntiXss;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls.Adapters;
    using MELVALIN.Site.Admin2.Ctrl.inner;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class ctrl_inner_database_ascx : global::MELVALIN.Site.Admin2.Ctrl.inner.Database {
        
        /// <summary>
        /// Shared by every instance. It is filled once, by the first constructor that still finds
        /// __initialized false.
        /// </summary>
        private static global::System.Object @__stringResource;
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ctrl_inner_database_ascx() {
            this.AppRelativeVirtualPath = "~/Ctrl/inner/Database.ascx";
            if ((global::ASP.ctrl_inner_database_ascx.@__initialized == false)) {
                global::ASP.ctrl_inner_database_ascx.@__stringResource = this.ReadStringResource();
                global::ASP.ctrl_inner_database_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// This is an explicit cast, so a profile of any type other than DefaultProfile throws
        /// InvalidCastException when read.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile @Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::System.Web.HttpApplication @ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The markup declares no child controls, so this adds nothing. Any children come only from
        /// the base class or from code-behind.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.ctrl_inner_database_ascx @__ctrl) {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource pointer must be in place before the tree is built, so any literal drawn
            // from the resource can find its text.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
