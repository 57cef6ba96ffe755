/*
 * Forwards each project activity lookup, list, create, update and delete call to the single
 * ProjectActivityDB instance and returns its result unchanged. The private constructor and the
 * eagerly built static field mean the one shared object comes only from Instance. It holds no
 * state, so calls can come in any order.
 */
using System.Collections.Generic;

using Ixnerix.DataAccessLayer; 
using Ixnerix.DataAccessLayer.Administration;

namespace Ixnerix.BusinessLogic.Administration
{
    public class ProjectActivityManager
    {
        private ProjectActivityManager() { }

        /// <summary>
        /// Built once when the class is first used, before Instance can return it.
        /// </summary>
        private static ProjectActivityManager _instance = new ProjectActivityManager();
        public static ProjectActivityManager Instance { get { return _instance; } }

        public tblProjectActivity GetByProjectId(string projectId)
        {
            return (ProjectActivityDB.Instance.GetByProjectId(projectId));
        }
               public tblProjectActivity GetByCustomerId(string customerId)
        {
            return (ProjectActivityDB.Instance.GetByCustomerId(customerId));
        }
        public tblProjectActivity GetById(string id)
        {
            return (ProjectActivityDB.Instance.GetById(id));
        }
        public List<tblProjectActivity> ListAllByProjectId(string projectId)
        {
            return (ProjectActivityDB.Instance.ListAllByProjectId(projectId));
        }
        public List<tblProjectActivity> ListAllByCompanyId(string companyId)
        {
            return (ProjectActivityDB.Instance.ListAllByCompanyId(companyId));
        }
        public tblProjectActivity Create(tblProjectActivity currItem)
        {
            return (ProjectActivityDB.Instance.Create(currItem));
        }
        public bool Update(tblProjectActivity currItem)
        {
            return (ProjectActivityDB.Instance.Update(currItem));
        }
        /// <summary>
        /// Deletes by the activity's own id, and the boolean comes straight from the data layer.
        /// </summary>
        public bool DeleteId(string id)
        {
            return (ProjectActivityDB.Instance.DeleteId(id));
        }

        
    }
}
