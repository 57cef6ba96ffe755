/*
 * Records and removes activation rows, each tying one schema repeater to one activation date. The
 * shared Instance holds no state, and each method opens and disposes its own entity context.
 * ActivateSchemaRepeater adds a row without checking for an existing one, so the count returned
 * for a repeater and date can exceed one. Failures are logged through DBErrorLog and reported as 0
 * or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixnerix.DataAccessLayer
{
    public class SchemaRepeaterActivationDB
    {
        private static SchemaRepeaterActivationDB _instance = new SchemaRepeaterActivationDB();

        private SchemaRepeaterActivationDB()
        {
        }

        public static SchemaRepeaterActivationDB Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Get the count of the Activation on a schema repeater
        /// </summary>
        /// <param name="schemaRepeaterId"></param>
        /// <param name="activatedDate"></param>
        /// <returns></returns>
        public int GetCountOfActivatedSchemaRepeater(string schemaRepeaterId, DateTime activatedDate)
        {
            // Stays 0 both when no row matches and when the query throws, so the result alone
            // cannot tell the two apart.
            int count = 0;
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The date test is exact equality, so an activation stored with a different
                    // time of day on the same calendar day is not counted.
                    List<tblSchemaRepaterActivation> sra = ixnerixEntities.tblSchemaRepaterActivation.Where(sr => sr.tblSchemaRepeater.pkId == schemaRepeaterId && sr.Activedate == activatedDate).ToList();

                    count = sra.Count;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetCountOfActivatedSchemaRepeater", e, schemaRepeaterId, activatedDate);
            }
            return count;
        }

        /// <summary>
        /// Activate schema repeater on users calendar
        /// </summary>
        /// <param name="schemaRepeaterId"></param>
        /// <param name="activatedDate"></param>
        /// <returns></returns>
        public bool ActivateSchemaRepeater(string schemaRepeaterId, DateTime activatedDate)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The row is built by the factory from 0 and the given date, and is then
                    // linked to the repeater by key only.
                    tblSchemaRepaterActivation sra = tblSchemaRepaterActivation.CreatetblSchemaRepaterActivation(0, activatedDate);

                    sra.tblSchemaRepeaterReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchemaRepeater", "pkId", schemaRepeaterId);

                    ixnerixEntities.AddTotblSchemaRepaterActivation(sra);

                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                // Logged with both arguments, and false is returned so the caller sees that no
                // activation was stored.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ActivateSchemaRepeater", e, schemaRepeaterId, activatedDate);
            }
            return result;
        }

        /// <summary>
        /// Deletes a schemaRepeater Activation
        /// </summary>
        /// <param name="schemaRepeaterId"></param>
        /// <returns></returns>
        public bool DeleteSchemaRepeaterActivation(string schemaRepeaterId)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList loads every matching row before any is marked deleted, and one
                    // SaveChanges below removes them together. When no rows match, the method
                    // still returns true.
                    foreach (tblSchemaRepaterActivation delSchemaRepeaterActivation in ixnerixEntities.tblSchemaRepaterActivation.Where(s => s.tblSchemaRepeater.pkId == schemaRepeaterId).ToList())
                    {
                        if (delSchemaRepeaterActivation != null)
                        {
                            ixnerixEntities.DeleteObject(delSchemaRepeaterActivation);
                        }
                    }
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteSchemaRepeaterActivation", e, schemaRepeaterId);
            }
            return result;
        }
    }
}
