/*
 * Builds test data through the EF model. Construction saves one company, three users belonging to
 * it, a schema, and an event type tied to both, in a single SaveChanges. AddEvent then adds one
 * event per call in its own context. AddEvent points at the schema and event type by key, so it
 * relies on the constructor having saved them first.
 */
using System;
using System.Data;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.Database.Tests
{
    /// <summary>A company with two users, a staff-needs user, a schema and an event type, saved through the EF model.</summary>
    public class Seed
    {
        /// <summary>
        /// Fresh GUID strings are set by field initializers before the constructor body runs, so
        /// the body can use them as keys and each Seed gets its own rows.
        /// </summary>
        public string CompanyId = Guid.NewGuid().ToString(), Anna = Guid.NewGuid().ToString(), Bo = Guid.NewGuid().ToString(),
            NeedsUser = Guid.NewGuid().ToString(), SchemaId = Guid.NewGuid().ToString(), EventTypeId = Guid.NewGuid().ToString();

        public Seed()
        {
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                var company = new tblCompany { pkId = CompanyId, Name = "Testföretaget", createdDate = DateTime.Now, status = 2, fkUnionDealId = 1 };
                db.AddTotblCompany(company);
                // Each user name gets the first four characters of CompanyId appended, for example
                // "anna" plus four GUID characters. This keeps names distinct between Seed
                // instances.
                foreach (var u in new[] { Tuple.Create(Anna, "anna"), Tuple.Create(Bo, "bo"), Tuple.Create(NeedsUser, "__StaffNeedsDynamicUser") })
                    db.AddTotblUsers(new tblUsers { pkId = u.Item1, UserName = u.Item2 + CompanyId.Substring(0, 4), Password = "x", FirstName = u.Item2, LastLogin = DateTime.Now, workMinutesPerDay = 480, tblCompany = company });
                var schema = new tblSchema { pkId = SchemaId, name = "Schema", active = true, IsEnabled = true, CreateDate = DateTime.Now, ModifyDate = DateTime.Now,
                                             PublishedStartDate = DateTime.Today, PublishedStopDate = DateTime.Today.AddYears(1) };
                db.AddTotblSchema(schema);
                db.AddTotblEventType(new tblEventType { pkId = EventTypeId, Name = "Dag", isActive = true, CreateDate = DateTime.Now, ModifyDate = DateTime.Now,
                                                        tblCompany = company, tblSchema = schema });
                db.SaveChanges();
            }
        }

        public string AddEvent(string userId, DateTime start, DateTime end, string originalNeedEventId = null)
        {
            var id = Guid.NewGuid().ToString();
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                // With the default null, fkOriginalNeedEventId stays null.
                var ev = new tblEvent { pkId = id, dateStart = start, dateEnd = end, CreateDate = DateTime.Now, ModifyDate = DateTime.Now, fkOriginalNeedEventId = originalNeedEventId };
                // Setting an EntityKey on each reference writes the relation by key alone, without
                // loading the user, schema or event type rows.
                ev.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", userId);
                ev.tblSchemaReference.EntityKey = new EntityKey("IxnerixEntities.tblSchema", "pkId", SchemaId);
                ev.tblEventTypeReference.EntityKey = new EntityKey("IxnerixEntities.tblEventType", "pkId", EventTypeId);
                db.AddTotblEvent(ev);
                db.SaveChanges();
            }
            // The generated key lets callers find the stored event again.
            return id;
        }
    }
}
