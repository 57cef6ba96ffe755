/*
 * Holds one site's configuration as read from the XML store: id, default flag, alias, culture
 * code, and lists of menus, pages, user-control names and containers. SiteManager loads these
 * through XmlDataManager and searches Menus and Pages.
 */
using System.Collections.Generic;
using MELVALIN.Data.XML;
using System.Xml.Serialization;

namespace MELVALIN.Site.Structure
{
    public class Site : XmlDataManagerItem
    {
        private int _id;
        private bool _isDefault;
        private string _alias;
        private string _cultureCode;
        private List<Menu> _menus;
        private List<Page> _pages;
        private List<string> _userControls;
        private List<string> _container;

        /// <summary>
        /// Serialized as an attribute. SiteManager looks sites up with a string key through the
        /// store's indexer, not through this property.
        /// </summary>
        [XmlAttribute]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlAttribute]
        public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        [XmlAttribute]
        public string CultureCode
        {
            get { return _cultureCode; }
            set { _cultureCode = value; }
        }

        /// <summary>
        /// Each list getter creates an empty list on first read, even after null is assigned.
        /// SiteManager depends on this when it reads Menus.Count and Pages.Count without null
        /// checks.
        /// </summary>
        public List<Menu> Menus
        {
            get {
                if (_menus == null) _menus = new List<Menu>();
                return _menus;
            }
            set { _menus = value; }
        }

        public List<Page> Pages
        {
            get {
                if (_pages == null) _pages = new List<Page>();
                return _pages;
            }
            set { _pages = value; }
        }

        public List<string> UserControls
        {
            get {
                if (_userControls == null) _userControls = new List<string>();
                return _userControls;
            }
            set { _userControls = value; }
        }

        public List<string> Container
        {
            get {
                if (_container== null) _container= new List<string>();
                return _container;
            }
            set { _container= value; }
        }
    }
}
