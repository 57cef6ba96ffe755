/*
 * Adds no members to User; its constructor only runs the base constructor.
 */
namespace MELVALIN.Users
{
    public class CurrentUser : User
    {
        public CurrentUser() :base()
        {
        }
    }
}
