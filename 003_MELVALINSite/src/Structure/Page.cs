/*
 * Describes one page: its id (which menus reference through PageId), a master page, a title, an
 * alias, an access level and the controls placed on it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELVALIN.Site.Structure
{
    public class Page
    {
        private int _accessLevel;
        private int _id;
        private string _masterPage;
        private string _titel;
        private string _alias;

        private List<Control> _controls;

        public Page()
        {
        
        }

        /// <summary>
        /// The other fields keep their defaults: AccessLevel 0, and the rest null until set.
        /// </summary>
        public Page(string alias, int id)
        { 
            this.Alias = alias;
            this.Id = id;
        }

        [XmlAttribute]
        public int AccessLevel
        {
            get { return _accessLevel; }
            set { _accessLevel = value; }
        }

        /// <summary>
        /// GetPage and GetCurrentPage search pages by this id and return the first match.
        /// </summary>
        [XmlAttribute]
        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
            }
        }

        public string MasterPage
        {
            get { return _masterPage; }
            set { _masterPage = value; }
        }

        public string Titel
        {
            get { return _titel; }
            set { _titel = value; }
        }

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        /// <summary>
        /// The getter creates an empty list on first read, and again after null is assigned, so
        /// callers never see null.
        /// </summary>
        public List<Control> Controls
        {
            get 
            {
                if (this._controls == null) this._controls = new List<Control>();
                return this._controls; 
            }
            set { this._controls = value; }
        }
    }
}
