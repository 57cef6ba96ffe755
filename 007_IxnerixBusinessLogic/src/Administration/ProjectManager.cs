/*
 * Hands project reads by company, customer or id, and project creation, update and deletion,
 * directly to the single ProjectDB instance without caching or validation. Access is only through
 * the static Instance, because the constructor is private.
 */
using System.Collections.Generic;

using Ixnerix.DataAccessLayer; 
using Ixnerix.DataAccessLayer.Administration;

namespace Ixnerix.BusinessLogic.Administration
{
    public class ProjectManager
    {
        private ProjectManager() { }

        private static ProjectManager _instance = new ProjectManager();
        public static ProjectManager Instance { get { return _instance; } }

        public List<tblProject> ListAllProjectsByCompanyId(string companyId)
        {
            return (ProjectDB.Instance.ListAllProjectsByCompanyId(companyId));
        }
        
        /// <summary>
        /// Returns a single project for the customer, unlike ListAllProjectsByCustomerId, which
        /// returns the full list; ProjectDB decides which project is picked.
        /// </summary>
        public tblProject GetProjectByCustomerId(string customerId)
        {
            return (ProjectDB.Instance.GetProjectByCustomerId(customerId));
        }
        public tblProject GetProjectById(string id)
        {
            return (ProjectDB.Instance.GetProjectById(id));
        }
        public List<tblProject> ListAllProjectsByCustomerId(string customerId)
        {
            return (ProjectDB.Instance.ListAllProjectsByCustomerId(customerId));
        }
        public tblProject Create(tblProject currItem)
        {
            return (ProjectDB.Instance.Create(currItem));
        }
        public bool Update(tblProject currItem)
        {
            return (ProjectDB.Instance.Update(currItem));
        }
        public bool DeleteProjectById(string id)
        {
            return (ProjectDB.Instance.DeleteProjectById(id));
        }
        
    }
}
