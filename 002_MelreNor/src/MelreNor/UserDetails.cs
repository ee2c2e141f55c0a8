using System.Management;
using System.Windows.Forms;
using MelreNor.LocalSeferServerReference;

namespace MelreNor
{
	/// <summary>
	/// This class includes basic info about the user (like username) as well as Account status func in order to
	/// better track the way the user is using the kiosk
	/// </summary>
	public abstract class UserDetails
	{
		#region BasicDetails
		
		public abstract UserLoginState LoginUser();
		public abstract bool LogoutUser();
		public abstract bool RefreshCredit();

		public UserTypeEnum UserType { get; set; }
		public string UserName { get; set; }
		public string UserPassword { get; set; }
		public string UserFirstName { get; set; }
		public int TimeLeft { get; set; }
		public int PagesPrintLeft { get; set; }
		public decimal Credit { get; set; }
		#endregion BasicDetails

		#region Financial

		public void AddDebit(decimal amount)
		{
			paymentExpenses += amount;
		}

		public decimal Debit
		{
			get
			{
				// Casting to decimal before dividing by 60 keeps fractions, e.g. TimeCount 90 at
				// MinuteCost 2 gives 3, plus added charges. Throws if UserProfile is null.
				return ((decimal)TimeCount * (decimal)UserProfile.MinuteCost / 60) + paymentExpenses;
			}
			// Setting replaces only the added charges; the time-based part is still added on read.
			set
			{
				paymentExpenses = value;
			}
		}

		public decimal GetCurrentCredit()
		{
			// Goes negative once Debit exceeds Credit.
			return Credit - Debit;
		}
		#endregion Financial

		#region TimeAccount
		public int TimeCount;
		#endregion TimeAccount

		#region PaymentsAccount
		public int PagesPrintedCount;

		decimal paymentExpenses;
		#endregion PaymentsAccount

		public bool IsTest;

		public UserProfiles UserProfile { get; set; }
		public LoginUserDetails LoginUserDetails { get; set; }
		protected UserDetails()
		{
			TimeCount = 0;
			PagesPrintedCount = 0;
			paymentExpenses = 0;
			IsTest = false;
		}

	}


}
