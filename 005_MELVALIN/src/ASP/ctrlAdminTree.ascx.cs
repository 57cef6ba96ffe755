/*
 * Builds and renders an admin tree: a header with client script, a collapsible list of sites, and
 * a side panel of six editor user controls that start hidden. Each site expands into Menu, Pages
 * and Text folders, and nested repeaters fill the entries of each folder. FrameworkInitialize
 * builds the child tree once per instance and installs RenderControlTree, which interleaves slices
 * of a shared string resource with the three top-level children. During data binding, each site
 * item's first literal calls SetCurrentRenderSiteKey, and later siblings in that item read
 * CurrentRenderSiteKey for element ids, toggle-state keys and postback data, so child order inside
 * a site item carries state.
 */
using MELVALIN.Data.XML;
using MELVALIN.Site.Admin2.Ctrl;
using MELVALIN.Site.TextManager;
using System;
using System.Globalization;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using StructureMenu = MELVALIN.Site.Structure.Menu;
using StructurePage = MELVALIN.Site.Structure.Page;
using StructureSite = MELVALIN.Site.Structure.Site;

namespace ASP
{
    /// <summary>
    /// Takes its fields and helpers (repSites, divEditPanel, the editor fields, GetToggelState,
    /// CurrentRenderSiteKey, PostbackString and others) from ctrlAdminTree and adds the code that
    /// builds, binds and renders the control tree.
    /// </summary>
    public class ctrl_ctrladmintree_ascx : ctrlAdminTree
    {
        /// <summary>
        /// Static, so shared by every instance in the application domain: the first instance
        /// constructed reads the string resource, and all later instances reuse the cached object.
        /// </summary>
        private static bool initialized;
        private static object stringResource;

        public ctrl_ctrladmintree_ascx()
        {
            // Sets the app-relative location of this control's markup, against which relative
            // paths for the control resolve.
            AppRelativeVirtualPath = "~/Ctrl/ctrlAdminTree.ascx";
            if (!initialized)
            {
                stringResource = ReadStringResource();
                initialized = true;
            }
        }

        /// <summary>
        /// Casts the request's profile, so it throws InvalidCastException if the configured profile
        /// object is not a DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Every bound value passes through here; Convert.ToString turns null into an empty string
        /// and applies the current culture to formattable values.
        /// </summary>
        private static string Format(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Opens the tree. Its first static text continues the script that RenderControlTree
        /// starts, and its single bound slot fills the display style of the top-level ulSites list.
        /// </summary>
        private DataBoundLiteralControl BuildHeaderLiteral()
        {
            DataBoundLiteralControl literal = new DataBoundLiteralControl(2, 1);
            // The submit function swaps $data$ for cmd + ':' + postbackData and evals the result.
            // setMenuId and setPageId each write the chosen id to a cookie and set the other
            // cookie to -1, so these two functions never leave both a menu and a page selected.
            literal.SetStaticString(0, "\".replace(\"$data$\",cmd+\":\"+postbackData)\r\n    eval(postbackStr); \r\n}\r\n\r\nvar postbackData =\"\";\r\nfunction setPostbackData(data)\r\n{\r\n    postbackData =data; \r\n}\r\n\r\nfunction setMenuId(id)\r\n{\r\n    document.cookie =\"selectedMenuId=\"+id+\";\" \r\n    document.cookie =\"selectedPageId=-1;\" \r\n}\r\n\r\nfunction setPageId(id)\r\n{\r\n    document.cookie =\"selectedPageId=\"+id+\";\" \r\n    document.cookie =\"selectedMenuId=-1;\" \r\n}\r\n\r\n</script>\r\n\r\n<div>\r\n<div style=\"background-color:#fff;border:solid 2px silver;padding:10px;margin-bottom:10px;width:840px;\" >\r\nMELVALIN Site admin Version 0.7\r\n</div> \r\n    <div style=\"background-color:#fff;border:solid 2px silver;float:left;width:400px;padding:10px;margin-right:10px;\" >\r\n        <ul>\r\n            <li class=\"liServer\" >\r\n                <b  onclick=\"toggel('ulSites')\" style=\"cursor:pointer;\" oncontextmenu=\"showMenu(this,'divContextMenu_addSite');return false\" onmouseout=\"hideMenuTimer('divContextMenu_addSite');\"  >Sites</b>\r\n                <ul id='ulSites' style='display:");
            literal.SetStaticString(1, ";'  >\r\n                \r\n                    ");
            literal.DataBinding += new EventHandler(__DataBind__control2);
            return literal;
        }

        /// <summary>
        /// GetToggelState("ulSites") is written between 'display:' and ';', so its result becomes
        /// the list's CSS display value.
        /// </summary>
        public void __DataBind__control2(object sender, EventArgs e)
        {
            DataBoundLiteralControl literal = (DataBoundLiteralControl)sender;
            literal.SetDataBoundString(0, Format(GetToggelState("ulSites")));
        }

        /// <summary>
        /// Opens one site node with eleven static strings and ten bound slots, written alternately
        /// and ending on static text: the site label, its own collapsible list, and the Menu folder
        /// heading with the start of its list.
        /// </summary>
        private DataBoundLiteralControl BuildSiteLiteral()
        {
            DataBoundLiteralControl literal = new DataBoundLiteralControl(11, 10);
            literal.TemplateControl = this;
            literal.SetStaticString(0, "\r\n                            ");
            literal.SetStaticString(1, "\r\n                            <li class=\"liSite\"  >\r\n                            <b onmousedown=\"setPostbackData('");
            literal.SetStaticString(2, "')\" onclick=\"toggel('ulSite");
            literal.SetStaticString(3, "')\" style=\"cursor:pointer;\" oncontextmenu=\"showMenu(this,'divContextMenu_editSite');return false\"  onmouseout=\"hideMenuTimer('divContextMenu_editSite');\"    >");
            literal.SetStaticString(4, "</b>\r\n                                <ul id='ulSite");
            literal.SetStaticString(5, "'  style='display:");
            literal.SetStaticString(6, ";'   >\r\n                                    <li class=\"liFolder\" >\r\n                                    <b onmousedown=\"setPostbackData('0,");
            literal.SetStaticString(7, "')\" onclick=\"toggel('ulSiteMenu");
            literal.SetStaticString(8, "')\" style=\"cursor:pointer;\" oncontextmenu=\"showMenu(this,'divContextMenu_addNewMenu');return false\"  onmouseout=\"hideMenuTimer('divContextMenu_addNewMenu');\"    >Menu</b>\r\n                                        <ul  id='ulSiteMenu");
            literal.SetStaticString(9, "'   style='display:");
            literal.SetStaticString(10, ";'   >\r\n                                            ");
            literal.DataBinding += new EventHandler(__DataBind__control4);
            return literal;
        }

        /// <summary>
        /// Slot 0 must bind first: SetCurrentRenderSiteKey stores this site's key, and every later
        /// slot here, plus the sibling literals and repeaters of the same item, reads it back
        /// through CurrentRenderSiteKey. For a key of 3, the menu list id becomes ulSiteMenu3, and
        /// its toggle state is looked up under that same string.
        /// </summary>
        public void __DataBind__control4(object sender, EventArgs e)
        {
            DataBoundLiteralControl literal = (DataBoundLiteralControl)sender;
            RepeaterItem item = (RepeaterItem)literal.BindingContainer;
            StructureSite site = (StructureSite)item.DataItem;
            // Whatever SetCurrentRenderSiteKey returns is written as text ahead of the site's li
            // element.
            literal.SetDataBoundString(0, Format(SetCurrentRenderSiteKey(((XmlDataManagerItem)site).Key)));
            literal.SetDataBoundString(1, Format(CurrentRenderSiteKey));
            literal.SetDataBoundString(2, Format(CurrentRenderSiteKey));
            // Only the alias is HTML-encoded; the key values go into the attributes as formatted.
            literal.SetDataBoundString(3, HttpUtility.HtmlEncode(Format(site.Alias)));
            literal.SetDataBoundString(4, Format(CurrentRenderSiteKey));
            literal.SetDataBoundString(5, Format(GetToggelState("ulSite" + CurrentRenderSiteKey)));
            literal.SetDataBoundString(6, Format(CurrentRenderSiteKey));
            literal.SetDataBoundString(7, Format(CurrentRenderSiteKey));
            literal.SetDataBoundString(8, Format(CurrentRenderSiteKey));
            literal.SetDataBoundString(9, Format(GetToggelState("ulSiteMenu" + CurrentRenderSiteKey)));
        }

        /// <summary>
        /// One menu row. Its class name ends with a selection flag, a click loads the editMenu
        /// editor, and mousedown stores the menu id in a cookie and sends 'menuId,siteKey' as
        /// postback data.
        /// </summary>
        private DataBoundLiteralControl BuildMenuLiteral()
        {
            DataBoundLiteralControl literal = new DataBoundLiteralControl(6, 5);
            literal.TemplateControl = this;
            literal.SetStaticString(0, "                                               \r\n                                                    <li class=\"liMenu_");
            literal.SetStaticString(1, "\" onclick='loadCtrl(\"editMenu\")'  onmousedown=\"setMenuId(");
            literal.SetStaticString(2, ");setPostbackData('");
            literal.SetStaticString(3, "')\"   oncontextmenu=\"showMenu(this,'divContextMenu_editMenu');return false\"  onmouseout=\"hideMenuTimer('divContextMenu_editMenu');\"   style='margin-left:");
            literal.SetStaticString(4, "px;' >\r\n                                                       ");
            literal.SetStaticString(5, " \r\n                                                    </li>\r\n                                                ");
            literal.DataBinding += new EventHandler(__DataBind__control7);
            return literal;
        }

        public void __DataBind__control7(object sender, EventArgs e)
        {
            DataBoundLiteralControl literal = (DataBoundLiteralControl)sender;
            RepeaterItem item = (RepeaterItem)literal.BindingContainer;
            StructureMenu menu = (StructureMenu)item.DataItem;
            // IsMenuSelected's result is appended to 'liMenu_', so the selected menu gets a
            // different CSS class from the others.
            literal.SetDataBoundString(0, Format(IsMenuSelected(menu.Id.ToString())));
            literal.SetDataBoundString(1, Format(menu.Id));
            // Example: menu 7 in the site with key 3 gives the postback data '7,3'.
            literal.SetDataBoundString(2, Format(menu.Id + "," + CurrentRenderSiteKey));
            // Indent by depth: Level 2 gives margin-left 20px, and Level 0 gives 0px.
            literal.SetDataBoundString(3, Format(menu.Level * 10));
            literal.SetDataBoundString(4, HttpUtility.HtmlEncode(Format(menu.LinkName)));
        }

        /// <summary>
        /// Item template for the menu repeater. It runs once per data item, so each row gets its
        /// own literal and binding handler.
        /// </summary>
        private void BuildMenuItem(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(BuildMenuLiteral());
        }

        /// <summary>
        /// Nested inside each site item; its DataBinding handler supplies the menus of the site
        /// that the item is bound to.
        /// </summary>
        private Repeater BuildMenuRepeater()
        {
            Repeater repeater = new Repeater();
            repeater.TemplateControl = this;
            repeater.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildMenuItem));
            repeater.ID = "repMenus";
            repeater.DataBinding += new EventHandler(__DataBinding__control5);
            return repeater;
        }

        public void __DataBinding__control5(object sender, EventArgs e)
        {
            Repeater repeater = (Repeater)sender;
            // BindingContainer is the enclosing site RepeaterItem, so the menus come from that
            // item's DataItem rather than from CurrentRenderSiteKey.
            RepeaterItem item = (RepeaterItem)repeater.BindingContainer;
            repeater.DataSource = GetMenus((StructureSite)item.DataItem);
        }

        /// <summary>
        /// Closes the Menu folder and opens the Pages folder heading. Its postback data is
        /// '0,siteKey', with 0 where entries pass their own id.
        /// </summary>
        private DataBoundLiteralControl BuildPagesHeaderLiteral()
        {
            DataBoundLiteralControl literal = new DataBoundLiteralControl(5, 4);
            literal.TemplateControl = this;
            literal.SetStaticString(0, "\r\n                                        </ul>\r\n                                    </li>    \r\n                                    \r\n                                    <li class=\"liFolder\" >\r\n                                    <b onmousedown=\"setPostbackData('0,");
            literal.SetStaticString(1, "')\"  onclick=\"toggel('ulSitePage");
            literal.SetStaticString(2, "')\" style=\"cursor:pointer;\"  oncontextmenu=\"showMenu(this,'divContextMenu_addNewPage');return false\"   onmouseout=\"hideMenuTimer('divContextMenu_addNewPage');\"     >Pages</b>\r\n                                        <ul  id='ulSitePage");
            literal.SetStaticString(3, "'   style='display:");
            literal.SetStaticString(4, ";' >\r\n                                            ");
            literal.DataBinding += new EventHandler(__DataBind__control8);
            return literal;
        }

        /// <summary>
        /// This literal follows the site literal in the same item, so CurrentRenderSiteKey still
        /// holds this site's key when it binds.
        /// </summary>
        public void __DataBind__control8(object sender, EventArgs e)
        {
            DataBoundLiteralControl literal = (DataBoundLiteralControl)sender;
            literal.SetDataBoundString(0, Format(CurrentRenderSiteKey));
            literal.SetDataBoundString(1, Format(CurrentRenderSiteKey));
            literal.SetDataBoundString(2, Format(CurrentRenderSiteKey));
            literal.SetDataBoundString(3, Format(GetToggelState("ulSitePage" + CurrentRenderSiteKey)));
        }

        /// <summary>
        /// One page row. Like a menu row, but it stores the id through setPageId and loads the
        /// editPage editor, with no indentation or selection class.
        /// </summary>
        private DataBoundLiteralControl BuildPageLiteral()
        {
            DataBoundLiteralControl literal = new DataBoundLiteralControl(4, 3);
            literal.TemplateControl = this;
            literal.SetStaticString(0, "\r\n                                                    <li class='liPage' onclick='loadCtrl(\"editPage\")'   onmousedown=\"setPageId(");
            literal.SetStaticString(1, ");setPostbackData('");
            literal.SetStaticString(2, "')\" oncontextmenu=\"showMenu(this,'divContextMenu_editPage');return false\"   onmouseout=\"hideMenuTimer('divContextMenu_editPage');\"    >");
            literal.SetStaticString(3, "</li>\r\n                                                ");
            literal.DataBinding += new EventHandler(__DataBind__control11);
            return literal;
        }

        public void __DataBind__control11(object sender, EventArgs e)
        {
            DataBoundLiteralControl literal = (DataBoundLiteralControl)sender;
            RepeaterItem item = (RepeaterItem)literal.BindingContainer;
            StructurePage page = (StructurePage)item.DataItem;
            literal.SetDataBoundString(0, Format(page.Id));
            // Example: page 12 in the site with key 3 gives '12,3'.
            literal.SetDataBoundString(1, Format(page.Id + "," + CurrentRenderSiteKey));
            literal.SetDataBoundString(2, HttpUtility.HtmlEncode(Format(page.Alias)));
        }

        private void BuildPageItem(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(BuildPageLiteral());
        }

        /// <summary>
        /// Item template and binding follow the same pattern as the menu repeater, under the ID
        /// repPages.
        /// </summary>
        private Repeater BuildPageRepeater()
        {
            Repeater repeater = new Repeater();
            repeater.TemplateControl = this;
            repeater.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildPageItem));
            repeater.ID = "repPages";
            repeater.DataBinding += new EventHandler(__DataBinding__control9);
            return repeater;
        }

        public void __DataBinding__control9(object sender, EventArgs e)
        {
            Repeater repeater = (Repeater)sender;
            RepeaterItem item = (RepeaterItem)repeater.BindingContainer;
            // Pages come straight from the site object bound to the enclosing item.
            repeater.DataSource = ((StructureSite)item.DataItem).Pages;
        }

        /// <summary>
        /// Closes the Pages folder and opens the Text folder heading, which uses the same
        /// '0,siteKey' postback data and toggle id pattern as the other folder headings.
        /// </summary>
        private DataBoundLiteralControl BuildTextHeaderLiteral()
        {
            DataBoundLiteralControl literal = new DataBoundLiteralControl(5, 4);
            literal.TemplateControl = this;
            literal.SetStaticString(0, "\r\n                                        </ul>                                \r\n                                    </li>\r\n                                    \r\n                                    <li class=\"liFolder\" >\r\n                                        <b onmousedown=\"setPostbackData('0,");
            literal.SetStaticString(1, "')\" onclick=\"toggel('ulSiteText");
            literal.SetStaticString(2, "')\" style=\"cursor:pointer;\" oncontextmenu=\"showMenu(this,'divContextMenu_addText');return false\"  onmouseout=\"hideMenuTimer('divContextMenu_addText');\"    >Text</b>\r\n                                        <ul  id='ulSiteText");
            literal.SetStaticString(3, "' style='display:");
            literal.SetStaticString(4, ";'   >\r\n                                            ");
            literal.DataBinding += new EventHandler(__DataBind__control12);
            return literal;
        }

        public void __DataBind__control12(object sender, EventArgs e)
        {
            DataBoundLiteralControl literal = (DataBoundLiteralControl)sender;
            literal.SetDataBoundString(0, Format(CurrentRenderSiteKey));
            literal.SetDataBoundString(1, Format(CurrentRenderSiteKey));
            literal.SetDataBoundString(2, Format(CurrentRenderSiteKey));
            literal.SetDataBoundString(3, Format(GetToggelState("ulSiteText" + CurrentRenderSiteKey)));
        }

        private DataBoundLiteralControl BuildTextLiteral()
        {
            DataBoundLiteralControl literal = new DataBoundLiteralControl(3, 2);
            literal.TemplateControl = this;
            // Text rows send only the pair 'key,siteKey' and set no selection cookie before
            // loading the editText editor.
            literal.SetStaticString(0, "                                               \r\n                                                    <li class=\"liText\" onclick='loadCtrl(\"editText\")'  onmousedown=\"setPostbackData('");
            literal.SetStaticString(1, "')\"   oncontextmenu=\"showMenu(this,'divContextMenu_editText');return false\"  onmouseout=\"hideMenuTimer('divContextMenu_editText');\" >\r\n                                                       ");
            literal.SetStaticString(2, "\r\n                                                    </li>\r\n                                                ");
            literal.DataBinding += new EventHandler(__DataBind__control15);
            return literal;
        }

        public void __DataBind__control15(object sender, EventArgs e)
        {
            DataBoundLiteralControl literal = (DataBoundLiteralControl)sender;
            RepeaterItem item = (RepeaterItem)literal.BindingContainer;
            TextItem text = (TextItem)item.DataItem;
            // The key comes from the XmlDataManagerItem base of the text item; for example, key 5
            // in site 3 gives '5,3'.
            literal.SetDataBoundString(0, Format(((XmlDataManagerItem)text).Key + "," + CurrentRenderSiteKey));
            literal.SetDataBoundString(1, HttpUtility.HtmlEncode(Format(text.Alias)));
        }

        private void BuildTextItem(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(BuildTextLiteral());
        }

        private Repeater BuildTextRepeater()
        {
            Repeater repeater = new Repeater();
            repeater.TemplateControl = this;
            repeater.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildTextItem));
            repeater.ID = "repText";
            repeater.DataBinding += new EventHandler(__DataBinding__control13);
            return repeater;
        }

        /// <summary>
        /// Unlike the menu and page repeaters, this one takes the site from CurrentRenderSiteKey
        /// instead of the enclosing item's DataItem. It therefore relies on the site literal of the
        /// same item having bound before it.
        /// </summary>
        public void __DataBinding__control13(object sender, EventArgs e)
        {
            Repeater repeater = (Repeater)sender;
            repeater.DataSource = GetAllTextItems(CurrentRenderSiteKey);
        }

        /// <summary>
        /// Child order here sets both output order and binding order. The site literal must come
        /// first, so the key it stores is current for the repeaters and header literals after it.
        /// The final literal closes the Text list and folder, then the site's list and item.
        /// </summary>
        private void BuildSiteItem(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(BuildSiteLiteral());
            parser.AddParsedSubObject(BuildMenuRepeater());
            parser.AddParsedSubObject(BuildPagesHeaderLiteral());
            parser.AddParsedSubObject(BuildPageRepeater());
            parser.AddParsedSubObject(BuildTextHeaderLiteral());
            parser.AddParsedSubObject(BuildTextRepeater());
            parser.AddParsedSubObject(new LiteralControl("\r\n                                        </ul>\r\n                                    </li>\r\n                                </ul>                                \r\n                            </li>\r\n                        "));
        }

        /// <summary>
        /// Top-level site list, kept in repSites. No DataSource or DataBinding handler is set here,
        /// so site items render only once a source is assigned through that field and the control
        /// is bound.
        /// </summary>
        private Repeater BuildSitesRepeater()
        {
            Repeater repeater = new Repeater();
            repSites = repeater;
            repeater.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildSiteItem));
            repeater.ID = "repSites";
            return repeater;
        }

        /// <summary>
        /// Shared setup for the editors: InitializeAsUserControl ties each one to the hosting page,
        /// and Visible = false keeps every editor out of the output until something sets it
        /// visible.
        /// </summary>
        private T InitializeInnerControl<T>(T control, string id) where T : UserControl
        {
            control.InitializeAsUserControl(Page);
            control.ID = id;
            control.Visible = false;
            return control;
        }

        /// <summary>
        /// Side panel holding the editors in the order page, menu, settings, update, text, setup.
        /// Each one is also stored in its field so it can be reached later, and the literals
        /// between them add only whitespace.
        /// </summary>
        private HtmlGenericControl BuildEditPanel()
        {
            HtmlGenericControl panel = new HtmlGenericControl("div");
            divEditPanel = panel;
            ((IAttributeAccessor)panel).SetAttribute("style", "background-color:#fff;border:solid 2px silver;float:left;width:400px;padding:10px; ");
            panel.ID = "divEditPanel";
            IParserAccessor parser = panel;

            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            ctrl_inner_page_ascx page = new ctrl_inner_page_ascx();
            page1 = page;
            parser.AddParsedSubObject(InitializeInnerControl(page, "page1"));

            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            ctrl_inner_menu_ascx menu = new ctrl_inner_menu_ascx();
            menu1 = menu;
            parser.AddParsedSubObject(InitializeInnerControl(menu, "menu1"));

            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            ctrl_inner_settings_ascx settings = new ctrl_inner_settings_ascx();
            settings1 = settings;
            parser.AddParsedSubObject(InitializeInnerControl(settings, "settings1"));

            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            ctrl_inner_update_ascx update = new ctrl_inner_update_ascx();
            update1 = update;
            parser.AddParsedSubObject(InitializeInnerControl(update, "update1"));

            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            ctrl_inner_text_ascx text = new ctrl_inner_text_ascx();
            text1 = text;
            parser.AddParsedSubObject(InitializeInnerControl(text, "text1"));

            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            ctrl_inner_setup_ascx setup = new ctrl_inner_setup_ascx();
            Setup1 = setup;
            parser.AddParsedSubObject(InitializeInnerControl(setup, "Setup1"));

            parser.AddParsedSubObject(new LiteralControl("\r\n    \r\n\r\n"));
            return panel;
        }

        /// <summary>
        /// Children are added in a fixed order (header, sites repeater, edit panel) because
        /// RenderControlTree reaches them by index 0, 1 and 2; adding a child ahead of them would
        /// shift those indices.
        /// </summary>
        private void BuildControlTree(ctrl_ctrladmintree_ascx control)
        {
            IParserAccessor parser = control;
            parser.AddParsedSubObject(BuildHeaderLiteral());
            parser.AddParsedSubObject(BuildSitesRepeater());
            parser.AddParsedSubObject(BuildEditPanel());
            // With this render method installed, the static parts of the markup are written by
            // RenderControlTree from the string resource rather than held as child controls.
            control.SetRenderMethodDelegate(new RenderMethod(RenderControlTree));
        }

        /// <summary>
        /// Each WriteUTF8ResourceString call writes a slice of the shared resource, given by offset
        /// and length, with PostbackString and the three children placed between the slices.
        /// </summary>
        private void RenderControlTree(HtmlTextWriter writer, Control container)
        {
            WriteUTF8ResourceString(writer, 515, 5328, true);
            // The header literal's text opens with a closing quote and .replace("$data$",...), so
            // this output, together with the slice before it, must leave a quoted script string
            // open for it.
            writer.Write(PostbackString);
            container.Controls[0].RenderControl(writer);
            container.Controls[1].RenderControl(writer);
            WriteUTF8ResourceString(writer, 5843, 379, true);
            container.Controls[2].RenderControl(writer);
            WriteUTF8ResourceString(writer, 6222, 4518, true);
        }

        /// <summary>
        /// Calls the base first, then points the control at the cached string resource so the
        /// render slices can be read, and builds the child tree once for this instance.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(stringResource, 0);
            BuildControlTree(this);
        }
    }
}
