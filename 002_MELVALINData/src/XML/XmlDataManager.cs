using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace MELVALIN.Data.XML
{
    /// <summary>
    /// Base class for custom classes which can be saved and
    /// loaded by XmlDataManager. The XmlDataManager object will
    /// create a new type of class that inherits this class.
    /// </summary> 
    public class XmlDataManagerItem : IComparable
    {
        protected XmlDataManagerItem():base()
        {
 
        }
        
        /// <summary>
        /// A string key identifying the item, written as an XML attribute.
        /// A new GUID is used when no key has been set.
        /// </summary>
        [XmlAttribute]
        public string Key
        {
            get
            {
                // The GUID is created on first read and kept, so the key stays stable from then
                // on, including when it is serialized. A key set to null is returned as null.
                if(_Key == "") _Key = Guid.NewGuid().ToString();
                return _Key;
            }
            set { _Key = value; }
        }
        private string _Key = "";

        /// <summary>
        /// Compares the Key of this object with a string or with the
        /// Key of another XmlDataManagerItem. Returns -1 for any other
        /// object or on error.
        /// </summary>
        /// <param name="obj">A string or an XmlDataManagerItem.</param>
        /// <returns>The result of the key comparison.</returns>
        public int CompareTo(object obj)
        {            
            try
            {
                // Uses the culture-sensitive string comparison. A null argument fails both type
                // checks and yields -1.
                if (obj is string)
                {
                    return this.Key.CompareTo((string)obj);
                }
                else if (obj is XmlDataManagerItem)
                {
                    return this.Key.CompareTo(((XmlDataManagerItem)obj).Key);
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("#errro XmlDataManagerItem.CompareTo" + e.Message);
                return -1;
            }
        }
    }

    /// <summary>
    /// Manages an Array of XmlDataManagerItems of a custom type,
    /// where the custom class must be a class which inherits from
    /// XmlDataManagerItem
    /// </summary>
    /// <typeparam name="CustomType"></typeparam>
    public class XmlDataManager<CustomType>
        where CustomType :XmlDataManagerItem,new()
    {
        #region Paths        
        /// <summary>
        /// The path to the XML file containing the serialized
        /// items managed by this object. It is also used as
        /// the key of the cached items.
        /// </summary>
        [XmlIgnore]
        public string Path
        {
            // Managers using the same path share one cache entry, and so share the same array
            // instance.
            get { return _Path; }
            set
            {
                _Path = value;
            }
        }
        private string _Path = "";

        public CustomType[] Items
        {
            get
            {
                // Items is never null when read.
                if (_Items == null) _Items = new CustomType[0];
                return _Items;
            }
            set
            {
                _Items = value;
            }
        }
        private CustomType[] _Items= new CustomType[0];                
        private bool _LoadFailed = false;
        /// <summary>
        /// Loads at once, so this constructor needs a current HTTP request for the cache.
        /// </summary>
        public XmlDataManager(string path)
        {
            this.Path = path;
            LoadItems();
        }
        /// <summary>
        /// Creates a new XmlDataManager which can be used for
        /// managing new random access memory objects. Use the
        /// alternative constructor to setup programs which use
        /// a saved Xml file containing a serialized XmlDataManager
        /// object.
        /// </summary>
        public XmlDataManager()
        {
           
        }

        /// <summary>
        /// Loads the serialized items from the cache or, if not
        /// cached, from the file at Path written by SaveItems.
        /// </summary>
        public bool LoadItems()
        {
            bool ret = true;
            // HttpContext.Current must be non-null, which holds only inside a request.
            System.Web.Caching.Cache cache = System.Web.HttpContext.Current.Cache;
            object content = cache[Path];

            if (content == null)
            {
                FileStream xmlStream = null;
                XmlSerializer reader = new XmlSerializer(typeof(CustomType[]));
                               
                try
                {

                    // A missing file leaves Items unchanged (empty for a new manager) and returns
                    // true.
                    if (System.IO.File.Exists(Path))
                    {
                        #region Thread Lock
                        // The lock is on the interned path, so all managers of the same file, of
                        // any item type, are serialized against each other.
                        System.Threading.Monitor.Enter(string.Intern(Path));
                        try
                        {
                            #region XmlReader
                            try
                            {
                                xmlStream = new FileStream(Path, FileMode.Open,
                                    FileAccess.Read);

                                using (XmlTextReader rdr = new XmlTextReader(xmlStream))
                                {
                                    // Prevents resolving external DTDs and entities while reading.
                                    rdr.XmlResolver = null;
                                    Items = (CustomType[])reader.Deserialize(rdr);
                                    rdr.Close();
                                }


                                #region Caching
                                // Writing the file, including through SaveItems, evicts the entry
                                // so the next load rereads it. NotRemovable keeps it from being
                                // dropped under memory pressure, and there is no sliding
                                // expiration.
                                System.Web.Caching.CacheDependency depends =
                                    new System.Web.Caching.CacheDependency(Path);

                                // The cache holds this array by reference. Assigning at an
                                // existing index changes the cached copy, while Add and Remove
                                // build a new array that the cache does not see until the file
                                // changes.
                                cache.Insert(
                                    Path, Items,
                                    depends,
                                    DateTime.Now.AddYears(1),
                                    TimeSpan.Zero,
                                    System.Web.Caching.CacheItemPriority.NotRemovable, null);
                                #endregion
                                     
                            }
                            catch (UnauthorizedAccessException e)
                            {
                                // Access denied is rethrown. Other read or parse errors only
                                // return false, with Items left unchanged, and SaveItems does not
                                // overwrite the file until a load succeeds.
                                ret = false;
                                Debug.WriteLine(e.Message, ">>##Error DataManager");
                                throw new Exception(">>##Error DataManager" + e.Message, e);
                            }
                            catch (Exception e)
                            {
                                ret = false;
                                Debug.WriteLine(e.Message, ">>##Error DataManager");
                            }
                            #endregion
                        }
                        finally
                        {
                            // Ensure that the lock is released.
                            System.Threading.Monitor.Exit(string.Intern(Path));
                        }
                        #endregion
                    }
                }
                catch (FileNotFoundException e)
                {
                    ret = false;
                    throw e;
                }
                catch (Exception e)
                {
                    ret = false;
                    throw e;
                }
                finally
                {
                    if (xmlStream != null)
                        xmlStream.Close();
                }
            }
            else
            {
                try
                {
                    System.Diagnostics.Debug.WriteLine("Read XmlDataManager data from cache");
                    // A cached object of another array type, for example from a manager of a
                    // different item type on the same path, fails the cast. The entry is then
                    // dropped, false is returned, and Items stays unchanged.
                    this.Items = (CustomType[])content;
                }
                catch (Exception){
                    ret = false;
                    cache.Remove(Path);
                }
            }
            _LoadFailed = !ret;
            return ret;
        }
        /// <summary>
        /// Serializes to the Path file as an XML Document object
        /// </summary>
        public void SaveItems()
        {
            if (_LoadFailed) throw new Exception(">>##Error DataManager: " + Path + " could not be loaded and is not overwritten");
            XmlSerializer mySerializer = new XmlSerializer(typeof(CustomType[]));
            // The items are serialized into memory first, so the file is only rewritten once that
            // succeeded. Errors are logged and passed on to the caller.
            MemoryStream buffer = new MemoryStream();
            TextWriter textWriter = new StreamWriter(buffer);
            try
            {
                System.Threading.Monitor.Enter(string.Intern(Path));
                try
                {
                    mySerializer.Serialize(textWriter, this.Items);
                    textWriter.Flush();
                    File.WriteAllBytes(Path, buffer.ToArray());
                }
                finally
                {
                    // Ensure that the lock is released.
                    System.Threading.Monitor.Exit(string.Intern(Path));
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("#ERR SaveItems:" + e.Message);
                throw;
            }
            finally
            {
                if (textWriter != null)
                {
                    textWriter.Close();
                }
            }
        }
        #endregion

        #region Sorting
        public void Sort<T>(T SortObject)
        {
        }
        #endregion

        #region Add/Modify Functions
        /// <summary>
        /// Adds new item, but doesn't save to file immediatly.
        /// </summary>
        /// <param name="newObject"></param>
        public void Add(CustomType newObject)
        {
            Add(newObject, false);
        }
        /// <summary>
        /// Adds new item and, if requested, writes the array to file.
        /// </summary>
        /// <param name="newObject"></param>
        /// <param name="saveToDisk"></param>
        public void Add(CustomType newObject, bool saveToDisk)
        {
            if (newObject != null)
            {
                try
                {
                    System.Threading.Monitor.Enter(string.Intern(Path));
                     
                    // Copies into an array one longer. With 3 items, the new one lands at index 3.
                    // Duplicate keys are not checked.
                    int itemCount = Items.Length +1;
                    CustomType[] newArray = new CustomType[itemCount];
                    Items.CopyTo(newArray, 0);
                    Items = newArray;
                    Items[itemCount-1] = newObject;
                    if (saveToDisk) SaveItems();
                }
                finally
                {
                    // Ensure that the lock is released.
                    System.Threading.Monitor.Exit(string.Intern(Path));
                }
            }
        }
        public void Remove(string key)
        {
            Remove(key, false);
        }
        public void Remove(string key, bool saveToDisk)
        {
            // Looks up the key case-insensitively. An unknown key yields null, and the overload
            // below then does nothing.
            Remove(this[key], saveToDisk);
        }
        public void Remove(CustomType newObject)
        {
            Remove(newObject, false);
        }
        public void Remove(CustomType newObject, bool saveToDisk)
        {
            if((newObject != null) && (Items!=null) && (Items.Length>-1))
            {
                try
                {
                    System.Threading.Monitor.Enter(string.Intern(Path));

                    // Array.IndexOf uses Equals, so only the first matching element is removed.
                    int removeIndex = Array.IndexOf(Items, newObject);
                    if (removeIndex > -1)
                    {
                        CustomType[] newArray = new CustomType[Items.Length - 1];
                        int newI = 0;

                        for (int i = 0; i < Items.Length; i++)
                        {
                            if (i != removeIndex)
                            {
                                newArray[newI] = Items[i];
                                newI++;
                            }
                        }
                        Items = newArray;
                        if (saveToDisk) SaveItems();
                    }
                }
                finally
                {
                    // Ensure that the lock is released.
                    System.Threading.Monitor.Exit(string.Intern(Path));
                }
            }
        }

        /// <summary>
        /// Returns the current serialized data object as
        /// an indexed array from int values.
        /// </summary>
        public CustomType this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing.
                if (index < Items.Length && index > -1 && Items.Length>0)
                    return Items[index];
                else
                    return default(CustomType);
            }
            set
            {
                // An index outside the array appends instead of writing at that position. Setting
                // index 10 on 3 items adds the item at index 3.
                if (index < Items.Length && index > -1)
                {
                    Items[index] = value;
                }
                else
                {
                    Add(value,false);
                }                
            }
        }
        /// <summary>
        /// Saves the items to file and returns the item
        /// with the given key.
        /// </summary>
        public CustomType this[string key,bool save]
        {
            get
            {
                // Writes the file on every read of this indexer.
                SaveItems();
                return this[key];
            }
        }

        /// <summary>
        /// Returns the current serialized data object as
        /// an indexed array from string values.
        /// </summary>
        public CustomType this[string key]
        {
            get
            {
                // Case-insensitive match, and the first match wins. A null key throws.
                CustomType ret = Items.FirstOrDefault(i => (i.Key.ToLower() == key.ToLower()));
                {
                    if (ret != null)
                        return ret;
                    else
                        return default(CustomType);
                }
            }
            set
            {                
                bool found = false;
                for(int x = 0; x < Items.Length; x++)
                {
                    // Unlike the getter, this match is case-sensitive. A key that differs only in
                    // case appends a new item.
                    if (key == Items[x].Key)
                    {                        
                        Items[x] = value;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    Add(value, false);
                }
            }
        }
        #endregion

        #region Indexing
        public int GetIndex(CustomType obj)
        {                    
            return GetIndex(obj.Key);            
        }
        /// <summary>
        /// Case-sensitive match. Returns -1 when the key is not found.
        /// </summary>
        public int GetIndex(string key)
        {
            for(int i = 0; i< Items.Length; i++){
                if (key == this[i].Key)
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

        #region Custom Object Functions
        /// <summary>
        /// This function allows custom classes which
        /// extend XmlDataManagerItem to create themselves
        /// Without having to reference the specific libraries.
        /// </summary>
        public CustomType CreateNewItem()
        {
            return new CustomType();
        }
        /// <summary>
        /// This function allows custom classes which
        /// extend XmlDataManagerItem to create themselves
        /// Without having to reference the specific libraries.
        /// </summary>
        /// <param name="key"></param>
        public CustomType CreateNewItem(string key)
        {
            CustomType x = new CustomType();
            x.Key = key;
            return x;
        }
        /// <summary>
        /// This function allows custom classes which
        /// extend XmlDataManagerItem to create themselves
        /// Without having to reference the specific libraries.
        /// </summary>
        /// <param name="key"></param>
        public CustomType CreateNewItemOrGetExisting(string key)
        {
            return CreateNewItemOrGetExisting(key, false);
        }
        /// <summary>
        /// This function allows custom classes which
        /// extend XmlDataManagerItem to create themselves
        /// Without having to reference the specific libraries.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="createGuidKey"></param>
        public CustomType CreateNewItemOrGetExisting(string key, bool createGuidKey)
        {
            // The lookup is case-insensitive. With createGuidKey true, the new item gets a GUID
            // key rather than the requested one, so a later lookup by that key does not find it.
            CustomType ret = this[key];
            if (ret == null)
            {
                if (createGuidKey)
                    ret = CreateNewItem();
                else
                    ret = CreateNewItem(key);
                // Added in memory only. Nothing is written to the file here.
                Add(ret);
            }
            return ret;
        }
        #endregion
    }
}
