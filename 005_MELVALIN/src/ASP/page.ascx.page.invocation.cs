/*
 * Lays out the admin control that edits one site page. A divEdit panel holds the page's alias,
 * title, access level and master page fields, plus a form that assigns a control to a position
 * with its own access level. It also holds a repeater that lists the page's controls, each row
 * with edit and delete icons that post back to this control. Two more panels, for delete
 * confirmation and a deleted notice, start hidden. Buttons route their clicks to handlers in the
 * inherited code-behind. A factory class at the end holds one static creator per admin control or
 * page type.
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
    using System.Linq;
    using MELVALIN.Site.Admin2.Ctrl.inner;
    
    
    /// <summary>
    /// Inherits the code-behind class, whose fields (tbAlias, repCtrl, divEdit and the rest) are
    /// filled by the builder methods below, so the handlers can reach each control.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class ctrl_inner_page_ascx : global::MELVALIN.Site.Admin2.Ctrl.inner.page {
        
        /// <summary>
        /// Static cache of the string resource, shared by all instances. It is needed later by the
        /// resource-based literal inside divEdit.
        /// </summary>
        private static global::System.Object @__stringResource;
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ctrl_inner_page_ascx() {
            this.AppRelativeVirtualPath = "~/Ctrl/inner/page.ascx";
            // Only the first instance reads the resource; later constructors reuse the cached
            // object.
            if ((global::ASP.ctrl_inner_page_ascx.@__initialized == false)) {
                global::ASP.ctrl_inner_page_ascx.@__stringResource = this.ReadStringResource();
                global::ASP.ctrl_inner_page_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// This is an explicit cast, so a profile that is not a DefaultProfile throws
        /// InvalidCastException when the property is read.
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
        /// Each builder first stores the new control in its inherited field, so the code-behind
        /// sees the same instance that is rendered. It then applies the stylesheet skin before
        /// setting the ID, width and style written in the markup, so those explicit values override
        /// the skin.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltbAlias() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.tbAlias = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tbAlias";
            // At 400 pixels with float:left, the box sits beside the 140-pixel label div that
            // divEdit writes before it; the clear:both div that follows ends the row.
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(400, global::System.Web.UI.WebControls.UnitType.Pixel);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "float:left;");
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltbTitel() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.tbTitel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tbTitel";
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(400, global::System.Web.UI.WebControls.UnitType.Pixel);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "float:left;");
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltbAccessLevel() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.tbAccessLevel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tbAccessLevel";
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(400, global::System.Web.UI.WebControls.UnitType.Pixel);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "float:left;");
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltbMasterpage() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.tbMasterpage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tbMasterpage";
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(400, global::System.Web.UI.WebControls.UnitType.Pixel);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "float:left;");
            return @__ctrl;
        }
        
        /// <summary>
        /// The page id box keeps its value on the server side only.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltbPageId() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.tbPageId = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tbPageId";
            // ReadOnly, and with Visible false it is not rendered at all. The code-behind sets and
            // reads it, and the user never sees or edits it.
            @__ctrl.ReadOnly = true;
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlddlControls() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            this.ddlControls = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // Unlike the 400-pixel text boxes, both dropdowns stretch to 100% of the width of
            // their containing block.
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(100, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.ID = "ddlControls";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlddlContainer() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            this.ddlContainer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(100, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.ID = "ddlContainer";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltbAccessLevelCtrl() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.tbAccessLevelCtrl = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tbAccessLevelCtrl";
            // This box is 40 pixels wide and has no float, unlike the page-level AccessLevel box.
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(40, global::System.Web.UI.WebControls.UnitType.Pixel);
            return @__ctrl;
        }
        
        /// <summary>
        /// This field renders as a hidden input, so its value travels with each postback. No skin
        /// is applied to it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.HiddenField @__BuildControltbCtrlId() {
            global::System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.HiddenField();
            this.tbCtrlId = @__ctrl;
            @__ctrl.ID = "tbCtrlId";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControlbtnAddControl() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnAddControl = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnAddControl";
            @__ctrl.Text = "Add/Update control";
            // On a freshly created button the removal does nothing. Together the pair leaves
            // exactly one subscription of the handler.
            @__ctrl.Click -= new System.EventHandler(this.@btnAddControl_Click);
            @__ctrl.Click += new System.EventHandler(this.@btnAddControl_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds one repeater row as a single literal that mixes fixed markup with bound values.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.DataBoundLiteralControl @__BuildControl__control3() {
            global::System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Six static strings alternate with five bound strings, rendered as static0, bound0,
            // static1, bound1 and so on through bound4, then static5. Each index passed to
            // SetStaticString and SetDataBoundString below must stay in that range and order.
            @__ctrl = new global::System.Web.UI.DataBoundLiteralControl(6, 5);
            @__ctrl.TemplateControl = this;
            // Static string 0 opens the row and ends inside the edit icon's onclick attribute, so
            // bound string 0, the edit postback script, becomes the click handler.
            @__ctrl.SetStaticString(0, "\r\n                    <div style=\"width:400px;border-bottom:solid 1px silver;pa" +
                    "dding:1px;\" >\r\n                        <div style=\"float:left;width:20" +
                    "px;\" ><img src=\"png.ashx?f=ico.page_white_edit\"  alt=\"Edit\" style=\'cursor:pointer\' onc" +
                    "lick=\"");
            // Static string 1 likewise ends inside the delete icon's onclick, so bound string 1
            // supplies that icon's script.
            @__ctrl.SetStaticString(1, "\"   /></div>\r\n                        <div style=\"float:left;width:20px;\"" +
                    " ><img src=\"png.ashx?f=ico.page_white_delete\"  alt=\"Delete\" style=\'cursor:pointer\'" +
                    " onclick=\"");
            // The three columns that follow are 60 pixels (AccessLevel), 150 pixels (Container)
            // and open width (Path), filled by bound strings 2, 3 and 4.
            @__ctrl.SetStaticString(2, "\"     /></div>\r\n                        <div style=\"float:left;width:60px;" +
                    "\" >");
            @__ctrl.SetStaticString(3, " </div>\r\n                        <div style=\"float:left;width:150px;\" >");
            @__ctrl.SetStaticString(4, " </div>\r\n                        <div style=\"float:left;\" >");
            // Closes the row with a clear:both div, so the floated columns of the next row start
            // on a new line.
            @__ctrl.SetStaticString(5, " </div>\r\n                        <div style=\"clear:both;\" ></div>\r\n  " +
                    "                   </div>   \r\n                    ");
            // The bound strings are filled only when DataBind reaches this literal. Before that,
            // the row renders only its static parts.
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control3);
            return @__ctrl;
        }
        
        /// <summary>
        /// Runs once per repeater row during data binding. It reads that row's data item and writes
        /// the five bound strings in the order the static strings expect.
        /// </summary>
        public void @__DataBind__control3(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.RepeaterItem Container;
            // BindingContainer is the RepeaterItem that holds this literal, and its DataItem is
            // the element currently being bound.
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            // The edit icon's click script posts back to this user control with an argument of
            // "editCtrl:" plus the item's Id. For an Id of 7, the argument is "editCtrl:7".
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(this.Page.ClientScript.GetPostBackEventReference(this, string.Concat("editCtrl:",((MELVALIN.Site.Structure.Control)(Container.DataItem)).Id)), global::System.Globalization.CultureInfo.CurrentCulture));
            // The delete icon works the same way with a "deleteCtrl:" prefix, so Id 7 posts back
            // "deleteCtrl:7". Whatever handles the postback must tell the two prefixes apart.
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(this.Page.ClientScript.GetPostBackEventReference(this, string.Concat("deleteCtrl:",((MELVALIN.Site.Structure.Control)(Container.DataItem)).Id)), global::System.Globalization.CultureInfo.CurrentCulture));
            // Each cast requires the bound items to be MELVALIN.Site.Structure.Control instances.
            // Any other item type throws InvalidCastException during binding.
            @__ctrl.SetDataBoundString(2, System.Convert.ToString(((MELVALIN.Site.Structure.Control)(Container.DataItem)).AccessLevel, global::System.Globalization.CultureInfo.CurrentCulture));
            // Column 4 shows the control's Container value, converted with the current culture.
            @__ctrl.SetDataBoundString(3, System.Convert.ToString(((MELVALIN.Site.Structure.Control)(Container.DataItem)).Container, global::System.Globalization.CultureInfo.CurrentCulture));
            // The last column shows the control's Path and has no fixed width.
            @__ctrl.SetDataBoundString(4, System.Convert.ToString(((MELVALIN.Site.Structure.Control)(Container.DataItem)).Path, global::System.Globalization.CultureInfo.CurrentCulture));
        }
        
        /// <summary>
        /// The repeater calls this once for each item, passing that item's container. Each row
        /// therefore gets its own literal and its own DataBinding subscription.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.DataBoundLiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Repeater @__BuildControlrepCtrl() {
            global::System.Web.UI.WebControls.Repeater @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Repeater();
            this.repCtrl = @__ctrl;
            // Only an item template is set, so the repeater renders no header, footer or
            // separator. It shows nothing until it is data-bound.
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2));
            @__ctrl.ID = "repCtrl";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControltbAdd() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.tbAdd = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tbAdd";
            // Floats right, on the opposite side from Cancel, which floats left.
            @__ctrl.Text = "Add page";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "float:right;");
            @__ctrl.Click -= new System.EventHandler(this.@tbAdd_Click);
            @__ctrl.Click += new System.EventHandler(this.@tbAdd_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControlbtnCancel() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnCancel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnCancel";
            @__ctrl.Text = "Cancel";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "float:left;");
            @__ctrl.Click -= new System.EventHandler(this.@btnCancel_Click);
            @__ctrl.Click += new System.EventHandler(this.@btnCancel_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// Assembles the main editing panel in render order: the page fields, the hidden page id,
        /// the control form (Path and Pos dropdowns, access level, hidden control id, add button),
        /// the repeater listing, then the Add page and Cancel buttons. Each labelled field is a
        /// 140-pixel label div followed by its input and a clear:both div.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControldivEdit() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.divEdit = @__ctrl;
            @__ctrl.ID = "divEdit";
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new System.Web.UI.LiteralControl();
            // The literal is added to the panel first and given its text afterwards. The panel
            // holds the same reference, so the text still shows up.
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl1.Text = " \r\n            <b>Page</b><br />\r\n            \r\n            <div style=\"float:l" +
                "eft;width:140px;\" >Alias:</div>\r\n            ";
            System.Web.UI.WebControls.TextBox @__ctrl2;
            @__ctrl2 = this.@__BuildControltbAlias();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__ctrl3.Text = "\r\n            <div style=\"clear:both;\" ></div>\r\n            \r\n            <div st" +
                "yle=\"float:left;width:140px;\" >Titel:</div>\r\n            ";
            System.Web.UI.WebControls.TextBox @__ctrl4;
            @__ctrl4 = this.@__BuildControltbTitel();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__ctrl5.Text = "\r\n            <div style=\"clear:both;\" ></div>\r\n\r\n            <div style=\"flo" +
                "at:left;width:140px;\" >AccessLevel:</div>\r\n            ";
            System.Web.UI.WebControls.TextBox @__ctrl6;
            @__ctrl6 = this.@__BuildControltbAccessLevel();
            @__parser.AddParsedSubObject(@__ctrl6);
            System.Web.UI.LiteralControl @__ctrl7;
            @__ctrl7 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__ctrl7.Text = "\r\n            <div style=\"clear:both;\" ></div>\r\n            \r\n            <div s" +
                "tyle=\"float:left;width:140px;\" >MasterPage:</div>\r\n            ";
            System.Web.UI.WebControls.TextBox @__ctrl8;
            @__ctrl8 = this.@__BuildControltbMasterpage();
            @__parser.AddParsedSubObject(@__ctrl8);
            System.Web.UI.LiteralControl @__ctrl9;
            @__ctrl9 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl9);
            @__ctrl9.Text = "\r\n            <div style=\"clear:both;\" ></div> \r\n            \r\n            ";
            System.Web.UI.WebControls.TextBox @__ctrl10;
            @__ctrl10 = this.@__BuildControltbPageId();
            // The hidden page id sits between the MasterPage row and the Controls section; being
            // invisible, it adds no markup.
            @__parser.AddParsedSubObject(@__ctrl10);
            System.Web.UI.LiteralControl @__ctrl11;
            @__ctrl11 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl11);
            @__ctrl11.Text = "\r\n            <br /><hr />\r\n            <b>Controls</b><br />\r\n            \r\n  " +
                "          <div style=\"width:40px;\" >Path:</div> \r\n            ";
            System.Web.UI.WebControls.DropDownList @__ctrl12;
            @__ctrl12 = this.@__BuildControlddlControls();
            @__parser.AddParsedSubObject(@__ctrl12);
            System.Web.UI.LiteralControl @__ctrl13;
            @__ctrl13 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl13);
            @__ctrl13.Text = "   \r\n            \r\n            \r\n            <div style=\"width:40px;\" >Pos:<" +
                "/div>\r\n            ";
            System.Web.UI.WebControls.DropDownList @__ctrl14;
            @__ctrl14 = this.@__BuildControlddlContainer();
            @__parser.AddParsedSubObject(@__ctrl14);
            System.Web.UI.LiteralControl @__ctrl15;
            @__ctrl15 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl15);
            @__ctrl15.Text = "   \r\n            \r\n\r\n\r\n            <div style=\"width:40px;\" >AccessLevel:<" +
                "/div>\r\n            ";
            System.Web.UI.WebControls.TextBox @__ctrl16;
            @__ctrl16 = this.@__BuildControltbAccessLevelCtrl();
            @__parser.AddParsedSubObject(@__ctrl16);
            System.Web.UI.LiteralControl @__ctrl17;
            @__ctrl17 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl17);
            @__ctrl17.Text = "\r\n            \r\n            <br /><br />\r\n            \r\n            \r\n            ";
            System.Web.UI.WebControls.HiddenField @__ctrl18;
            @__ctrl18 = this.@__BuildControltbCtrlId();
            @__parser.AddParsedSubObject(@__ctrl18);
            System.Web.UI.LiteralControl @__ctrl19;
            @__ctrl19 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl19);
            @__ctrl19.Text = "\r\n            ";
            System.Web.UI.WebControls.Button @__ctrl20;
            @__ctrl20 = this.@__BuildControlbtnAddControl();
            @__parser.AddParsedSubObject(@__ctrl20);
            System.Web.UI.LiteralControl @__ctrl21;
            // The text between the add button and the repeater comes from the cached string
            // resource rather than an inline string. It only works because FrameworkInitialize set
            // the resource pointer before building the tree.
            @__ctrl21 = this.CreateResourceBasedLiteralControl(0, 515, true);
            @__parser.AddParsedSubObject(@__ctrl21);
            System.Web.UI.WebControls.Repeater @__ctrl22;
            @__ctrl22 = this.@__BuildControlrepCtrl();
            @__parser.AddParsedSubObject(@__ctrl22);
            System.Web.UI.LiteralControl @__ctrl23;
            @__ctrl23 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl23);
            // This literal writes a closing div tag around the list as plain markup. Its matching
            // opening tag comes from the resource-based literal above, not from a server control.
            @__ctrl23.Text = "\r\n            </div>\r\n            ";
            System.Web.UI.WebControls.Button @__ctrl24;
            @__ctrl24 = this.@__BuildControltbAdd();
            // Add page and Cancel are still children of divEdit, so hiding divEdit hides them too.
            @__parser.AddParsedSubObject(@__ctrl24);
            System.Web.UI.LiteralControl @__ctrl25;
            @__ctrl25 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl25);
            @__ctrl25.Text = "   \r\n            ";
            System.Web.UI.WebControls.Button @__ctrl26;
            @__ctrl26 = this.@__BuildControlbtnCancel();
            @__parser.AddParsedSubObject(@__ctrl26);
            System.Web.UI.LiteralControl @__ctrl27;
            @__ctrl27 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl27);
            @__ctrl27.Text = " \r\n";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControlbtnDelete() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnDelete = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnDelete";
            // This button lives only inside divDelete, so it can be clicked only after that panel
            // is made visible.
            @__ctrl.Text = "Delete page";
            @__ctrl.Click -= new System.EventHandler(this.@btnDelete_Click);
            @__ctrl.Click += new System.EventHandler(this.@btnDelete_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControldivDelete() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.divDelete = @__ctrl;
            @__ctrl.ID = "divDelete";
            // Starts hidden, so on first render only divEdit is shown. Code-behind has to set
            // Visible to true to reveal the confirmation.
            @__ctrl.Visible = false;
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl1.Text = " \r\n    Confirm delete<br />\r\n    ";
            System.Web.UI.WebControls.Button @__ctrl2;
            @__ctrl2 = this.@__BuildControlbtnDelete();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__ctrl3.Text = "  \r\n";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControldivConfirm() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.divConfirm = @__ctrl;
            @__ctrl.ID = "divConfirm";
            // Also starts hidden. It holds only the fixed "Item is now deleted" text, with no
            // controls.
            @__ctrl.Visible = false;
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl1.Text = " \r\n    Item is now deleted\r\n";
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the three panels to this control in order (divEdit, divDelete, divConfirm),
        /// separated by whitespace literals. That order is the order they render in whenever more
        /// than one is visible.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.ctrl_inner_page_ascx @__ctrl) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControldivEdit();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__ctrl2.Text = " \r\n";
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3;
            @__ctrl3 = this.@__BuildControldivDelete();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.LiteralControl @__ctrl4;
            @__ctrl4 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__ctrl4.Text = " \r\n\r\n";
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl5;
            @__ctrl5 = this.@__BuildControldivConfirm();
            @__parser.AddParsedSubObject(@__ctrl5);
            System.Web.UI.LiteralControl @__ctrl6;
            @__ctrl6 = new System.Web.UI.LiteralControl();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__ctrl6.Text = " ";
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Setting the pointer before building the tree is required, because building divEdit
            // creates a literal that reads from this resource.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
namespace __ASP {
    using System;
    
    
    /// <summary>
    /// Holds one static creator for each of several control and page types. Each returns a new
    /// instance typed only as Object, so a caller can create any of them without referencing the
    /// concrete class.
    /// </summary>
    internal class FastObjectFactory_melvalin_site_admin2_gui {
        
        /// <summary>
        /// The private constructor means no instance is ever made; everything is used through the
        /// static members.
        /// </summary>
        private FastObjectFactory_melvalin_site_admin2_gui() {
        }
        
        /// <summary>
        /// Each creator method returns a fresh instance on every call and keeps no reference to it.
        /// </summary>
        private static System.Object Create_ASP_ctrl_inner_update_ascx() {
            return new ASP.ctrl_inner_update_ascx();
        }
        
        private static System.Object Create_ASP_ctrl_inner_menu_ascx() {
            return new ASP.ctrl_inner_menu_ascx();
        }
        
        private static System.Object Create_ASP_ctrl_inner_page_ascx() {
            return new ASP.ctrl_inner_page_ascx();
        }
        
        private static System.Object Create_ASP_ctrl_inner_database_ascx() {
            return new ASP.ctrl_inner_database_ascx();
        }
        
        private static System.Object Create_ASP_ctrl_inner_site_ascx() {
            return new ASP.ctrl_inner_site_ascx();
        }
        
        private static System.Object Create_ASP_ctrl_inner_setup_ascx() {
            return new ASP.ctrl_inner_setup_ascx();
        }
        
        private static System.Object Create_ASP_ctrl_inner_text_ascx() {
            return new ASP.ctrl_inner_text_ascx();
        }
        
        private static System.Object Create_ASP_ctrl_inner_settings_ascx() {
            return new ASP.ctrl_inner_settings_ascx();
        }
        
        private static System.Object Create_ASP_ctrl_ctrladmintree_ascx() {
            return new ASP.ctrl_ctrladmintree_ascx();
        }
        
        private static System.Object Create_ASP_ctrl_ctrllogin_ascx() {
            return new ASP.ctrl_ctrllogin_ascx();
        }
        
        private static System.Object Create_GUI_AdminPanel() {
            return new GUI.AdminPanel();
        }
        
        private static System.Object Create_ASP__old_ctrlupdate_ascx() {
            return new ASP._old_ctrlupdate_ascx();
        }
        
        private static System.Object Create_ASP__old_ctrlpage_ascx() {
            return new ASP._old_ctrlpage_ascx();
        }
        
        private static System.Object Create_ASP__old_ctrlsite_ascx() {
            return new ASP._old_ctrlsite_ascx();
        }
        
        private static System.Object Create_ASP__old_ctrlmenu_ascx() {
            return new ASP._old_ctrlmenu_ascx();
        }
        
        private static System.Object Create_ASP__old_ctrlsettings_ascx() {
            return new ASP._old_ctrlsettings_ascx();
        }
        
        private static System.Object Create_ASP_test_aspx() {
            return new ASP.test_aspx();
        }
        
        private static System.Object Create_GUI_AdminPage() {
            return new GUI.AdminPage();
        }
    }
}
#pragma warning restore 1591
