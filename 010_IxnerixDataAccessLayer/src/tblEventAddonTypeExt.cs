using Ixnerix.Common;
using System.Data.EntityClient;

namespace Ixnerix.DataAccessLayer
{
    public partial class tblEventAddonType
    {
    }
}
