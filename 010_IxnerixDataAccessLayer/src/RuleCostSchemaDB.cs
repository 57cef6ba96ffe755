/*
 * Defines only a shared instance behind Instance; its private constructor blocks other instances,
 * and the class has no further members.
 */
using System.Web;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer
{
    public class RuleCostSchemaDB
    {
        private static RuleCostSchemaDB _instance = new RuleCostSchemaDB();

        private RuleCostSchemaDB()
		{
		}
        
        public static RuleCostSchemaDB Instance
        {
            get
            {
                return _instance;
            }
        }              
    }
}
