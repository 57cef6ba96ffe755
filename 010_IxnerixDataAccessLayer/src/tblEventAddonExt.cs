using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer
{
    public partial class tblEventAddon
    {
    }
}
