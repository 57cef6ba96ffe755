/*
 * Holds one navigation entry as read from the site XML. SiteManager links entries into a tree
 * through ParentId, which names another entry's Id, and ties each entry to a page through PageId.
 * It uses IsDefault together with Level 0 to choose a site's default entry. BeginRequestModule
 * matches Url against the requested file name and puts Qstring at the front of the rewritten
 * query.
 */
using System.Xml.Serialization;
using MELVALIN.Data.XML;

namespace MELVALIN.Site.Structure
{
    public class Menu
    {
        private int _level;
        private int _order;
        private int _parentId;
        private int _accessLevel;
        private string _linkName;
        private string _url;
        private string _ico;
        private string _qstring;
        private int _pageId;
        private bool _isDefault;
        private bool _isActive;
        private string _moduleId;
        private int _id;

        public Menu()
        { 
        
        }

        /// <summary>
        /// Level stays 0 and IsDefault stays false, so an entry built here counts as top level but
        /// is never picked by the default lookups. PageId stays 0.
        /// </summary>
        public Menu(string linkname, string url, int order, int parentId, int id)
        {
            this.LinkName = linkname;
            this.Url = url;
            this.Order = order;
            this.ParentId = parentId;
            this.Id = id;
        }

        [XmlAttribute]
        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        [XmlAttribute]
        public int Order
        {
            get { return _order; }
            set { _order = value; }
        }

        [XmlAttribute]
        public int ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        /// <summary>
        /// Compared against the user's level in GetChildMenuList, where entries above that level
        /// are left out.
        /// </summary>
        [XmlAttribute]
        public int AccessLevel
        {
            get { return _accessLevel; }
            set { _accessLevel = value; }
        }

        public string LinkName
        {
            get { return _linkName; }
            set { _linkName = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public string Ico
        {
            get { return _ico; }
            set { _ico = value; }
        }

        [XmlAttribute]
        public string Qstring
        {
            get { return _qstring; }
            set { _qstring = value; }
        }

        [XmlAttribute]
        public int PageId
        {
            get { return _pageId; }
            set { _pageId = value; }
        }

        [XmlAttribute]
        public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        [XmlAttribute]
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        [XmlAttribute]
        public string ModuleId
        {
            get { return _moduleId; }
            set { _moduleId = value; }
        }

        [XmlAttribute]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
