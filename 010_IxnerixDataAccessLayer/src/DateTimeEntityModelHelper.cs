namespace Ixnerix.DataAccessLayer
{
}
