/*
 * Stores texts for one language in the XML file TextStore_<language>.config at the site root,
 * loaded when the store is constructed. Get returns an empty string for an unknown key.
 */
using System.Web;
using MELVALIN.Data;
using MELVALIN.Data.XML;

public class TextStore
{
    private XmlDataManager<textItem> textManager;

	public TextStore(string language)
	{
        string filepath = HttpContext.Current.Server.MapPath("~/TextStore_" + language + ".config");
        this.textManager = new XmlDataManager<textItem>(filepath);
        this.textManager.LoadItems();
	}

    public string Get(string key)
    {
        var item = this.textManager[key];
        if (item != null)
        {
            return item.Text;
        }
        else
        {
            return "";
        }
    }

    public void Set(string key, string value)
    {
        // Creates the item if the key is new, then writes the whole file back on every call.
        var item = this.textManager.CreateNewItemOrGetExisting(key, false);
        item.Text = value;
        this.textManager.SaveItems();
    }

    // The admin (003 TextManager) writes the items as <TextItem>.
    [System.Xml.Serialization.XmlType("TextItem")]
    public class textItem : XmlDataManagerItem
    {
        public string Text { get; set; }
    }
}
