/*
 * Keeps text values per language, keyed by string, in an XML file such as ~/TextStore_en.config
 * for language "en". The store is loaded once in the constructor, and reads are answered from the
 * loaded items. Every Set calls SaveItems immediately. TextItem is the stored record and carries
 * the text and an alias.
 */
using MELVALIN.Data.XML;

namespace MELVALIN.Site
{
    public class TextManager
    {
        private XmlDataManager<TextItem> tManager = null;

        #region constructors

        public TextManager(string language)
        {
            // The language goes into the file name exactly as given, and MapPath needs a current
            // request.
            string path = System.Web.HttpContext.Current.Server.MapPath("~/TextStore_"+language+".config");
            tManager = new XmlDataManager<TextItem>(path);
            tManager.LoadItems();

        }

        #endregion

        #region methods
        
        /// <summary>
        /// Haal tekst uit textManager obv key waarde
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string Get(string key)
        {
            TextItem ti = this.GetItem(key);
            // A missing key gives an empty string rather than null, so callers cannot tell a
            // missing key from an empty text.
            if (ti != null)
                return ti.Text;
            else
                return "";
        }

        public TextItem GetItem(string key)
        {
            TextItem ti = this.tManager[key];
            return ti;
        }

        public TextItem[] GetAll()
        {
            return this.tManager.Items;
        }

        /// <summary>
        /// Tekst toevoegen obv key waarde
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public void Set(string key, string value)
        {
            // Updates the existing item for the key or creates a new one, then saves right away;
            // the overload below also sets the alias.
            TextItem ti = this.tManager.CreateNewItemOrGetExisting(key, false);
            ti.Text = value;
            this.tManager.SaveItems();
        }

        public void Set(string key, string alias, string value)
        {
            TextItem ti = this.tManager.CreateNewItemOrGetExisting(key, false);
            ti.Text = value;
            ti.Alias = alias;
            this.tManager.SaveItems();
        }

        #endregion

        public class TextItem : XmlDataManagerItem
        {
            private string _text;
            private string _alias;

            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }

            public string Alias
            {
                get { return _alias; }
                set { _alias = value; }
            }

            public TextItem()
            { 
            
            }
        }
    }
}
