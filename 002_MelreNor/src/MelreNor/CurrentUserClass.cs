/*
 * Holds global static login state: a logged-in flag and the current user's details.
 */
namespace MelreNor
{
	public static class CurrentUserClass
	{
		public static bool IsUserLoggedIn ;

		#region basicInfo

		public static UserDetails CurrentUser { get; set; }

		#endregion basicInfo
	}
}
