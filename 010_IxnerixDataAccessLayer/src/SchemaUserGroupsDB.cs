/*
 * Lists and adds named user groups that belong to a schema, through the shared Instance and a
 * fresh entity context for each call. A failed lookup returns null and a failed insert returns
 * false, after the exception is logged with the arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;

namespace Ixnerix.DataAccessLayer
{
    public class SchemaUserGroupsDB
    {
        private static SchemaUserGroupsDB _instance = new SchemaUserGroupsDB();

        private SchemaUserGroupsDB()
        {
        }

        public static SchemaUserGroupsDB Instance
        {
            get
            {
                return _instance;
            }
        }

        public List<tblSchemaUserGroups> GetSchemaUserGroup(string schemaId)
        {
            // Left null when the query throws, so null means failure while an empty list means the
            // schema has no groups.
            List<tblSchemaUserGroups> groups = null;
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    groups = ixnerixEntities.tblSchemaUserGroups.Where(g => g.tblSchema.pkId == schemaId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetSchemaUserGroup", e, schemaId);
            }

            return groups;
        }

        public bool AddSchemaUserGroup(string name, string schemaId)
        {
            bool result = true;
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Each group gets a new Guid key and is linked to the schema by key alone. No
                    // check is made for an existing group with the same name.
                    tblSchemaUserGroups newGroup = new tblSchemaUserGroups() { Name = name, pkId = Guid.NewGuid().ToString() };
                    newGroup.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", schemaId);
                    ixnerixEntities.AddTotblSchemaUserGroups(newGroup);
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AddSchemaUserGroup", e, name, schemaId);
            }

            return result;
        }
    }
}
