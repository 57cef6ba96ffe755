/*
 * Describes one control placed on a page: its path, the container it goes into, its access level
 * and an alias. Page keeps a list of these.
 */
using System.Xml.Serialization;

namespace MELVALIN.Site.Structure
{
    public class Control
    {
        private string _alias;
        private int _id;
        private string _path;
        private string _container;
        private int _accessLevel;

        /// <summary>
        /// The parameterless constructor lets XmlSerializer create instances when reading XML.
        /// </summary>
        public Control()
        { 
        
        }

        public Control(int id, string path, string container, int accessLevel)
        {
            this.Id = id;
            this.Path = path;
            this.Container = container;
            this.AccessLevel = accessLevel;
        }

        /// <summary>
        /// With XmlSerializer, properties marked XmlAttribute are written as attributes, and the
        /// unmarked ones (Alias, Path, Container) are written as child elements.
        /// </summary>
        [XmlAttribute]
        public int AccessLevel
        {
            get { return _accessLevel; }
            set { _accessLevel = value; }
        }

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        [XmlAttribute]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public string Container
        {
            get { return _container; }
            set { _container = value; }
        }
    }
}
