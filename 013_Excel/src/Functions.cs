/*
 * Declares an empty Functions class that has no members.
 */
using System.Web;
using Excel;

public class Functions
{
	
}
