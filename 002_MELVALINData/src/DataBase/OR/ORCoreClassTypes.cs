/*
 * Keeps one static, process-wide cache of ORCoreClassItem records keyed by class name, so an item
 * built once can be looked up again later. SetClassProperties files an item under its own name
 * field and replaces any earlier entry with that key. GetClassProperties returns null when nothing
 * is stored, and RemoveClassProperties ignores unknown names.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace MELVALIN.Data.DataBase.OR
{
    public class ORCoreClassTypes
    {
        private static ORCoreClassList classTypes = new ORCoreClassList();
		
        public static ORCoreClassItem GetClassProperties(string className)
        {

            ORCoreClassItem cci=null;
            if (classTypes.ContainsKey(className))
            {
                cci=classTypes[className];
            }
            return cci;
        }
		
        public static void SetClassProperties(ORCoreClassItem newCoreClassItem)
        {
            // The indexer adds or overwrites, so storing twice under one name keeps only the last
            // item; a null name field makes it throw ArgumentNullException.
            classTypes[newCoreClassItem.name] = newCoreClassItem;
        }
		
        public static void RemoveClassProperties(string className)
        {
            if (classTypes.ContainsKey(className))
            {
                classTypes.Remove(className);
            }
        }
		
    }
	
    public class ORCoreClassList : Dictionary<string, ORCoreClassItem>
    {
    }
	
    public class ORCoreClassItem
    {
        public HybridDictionary propertys;
        public ListDictionary ProcedurePropertyOrder;
		public string sqlCmdCreate = "";
		public string sqlCmdRetrieve = "";
		public string sqlCmdUpdate = "";
		public string sqlCmdDelete = "";
		public string identityName = "";
        public string name = "";
    }
}
