using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using Licensing.Crypto;
namespace HebrewDates
{
	internal static class HebrewCalendarHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetMonthName(int month)
		{
			// Month is 1-based; positions 13 to 16 yield an empty string, and a month outside
			// 1..16 throws.
			return (new string[]
			{
				CryptoHelper.DecryptResourceString(24350),
				CryptoHelper.DecryptResourceString(24362),
				CryptoHelper.DecryptResourceString(24376),
				CryptoHelper.DecryptResourceString(24390),
				CryptoHelper.DecryptResourceString(24400),
				CryptoHelper.DecryptResourceString(24410),
				CryptoHelper.DecryptResourceString(24420),
				CryptoHelper.DecryptResourceString(24432),
				CryptoHelper.DecryptResourceString(24444),
				CryptoHelper.DecryptResourceString(24458),
				CryptoHelper.DecryptResourceString(24470),
				CryptoHelper.DecryptResourceString(24478),
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			})[month - 1];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ToHebrewNumeral(this int number)
		{
			// Zero and negative numbers throw before any letters are built.
			if (number <= 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			// One letter per full 400, so year 5785 % 1000 = 785 gives two of them, then 385
			// remains.
			StringBuilder stringBuilder = new StringBuilder(new string('ת', number / 400));
			number %= 400;
			if (number >= 100)
			{
				// Hundreds below 400 index a lookup string, so number / 100 - 1 must fall in 0..2.
				stringBuilder.Append(CryptoHelper.DecryptResourceString(24490)[number / 100 - 1]);
				number %= 100;
			}
			// 15 and 16 get fixed spellings instead of the plain tens-plus-units form.
			if (number == 16)
			{
				stringBuilder.Append(CryptoHelper.DecryptResourceString(24500));
			}
			else if (number == 15)
			{
				stringBuilder.Append(CryptoHelper.DecryptResourceString(24508));
			}
			else
			{
				if (number >= 10)
				{
					// Tens index a lookup string by number / 10 - 1, so 10..90 map to positions
					// 0..8.
					stringBuilder.Append(CryptoHelper.DecryptResourceString(24516)[number / 10 - 1]);
					number %= 10;
				}
				if (number > 0)
				{
					// Units index by number - 1, so 1..9 map to positions 0..8; zero appends
					// nothing.
					stringBuilder.Append(CryptoHelper.DecryptResourceString(24538)[number - 1]);
				}
			}
			return stringBuilder.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static HebrewCalendarHelper.HebrewDate ToHebrewDate(DateTime date)
		{
			HebrewCalendarHelper.HebrewDate hebrewDate = new HebrewCalendarHelper.HebrewDate();
			HebrewCalendar hebrewCalendar = new HebrewCalendar();
			// Each part comes from the same HebrewCalendar, so year, month and day stay
			// consistent.
			hebrewDate.SetYear(hebrewCalendar.GetYear(date));
			hebrewDate.SetMonth(hebrewCalendar.GetMonth(date));
			hebrewDate.SetDay(hebrewCalendar.GetDayOfMonth(date));
			// The leap flag is stored because month numbers after the inserted leap month shift up
			// by one.
			hebrewDate.SetIsLeapYear(hebrewCalendar.IsLeapYear(hebrewDate.GetYear()));
			return hebrewDate;
		}

		/// <summary>
		/// Returns true when the date counts as a Sabbath or holiday period; month numbers depend
		/// on the leap flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsRestrictedDay(DateTime date)
		{
			HebrewCalendar hebrewCalendar = new HebrewCalendar();
			int year = hebrewCalendar.GetYear(date);
			int month = hebrewCalendar.GetMonth(date);
			int dayOfMonth = hebrewCalendar.GetDayOfMonth(date);
			bool isLeapYear = hebrewCalendar.IsLeapYear(year);
			if (date.DayOfWeek == DayOfWeek.Friday)
			{
				if (HebrewCalendarHelper.IsAfterStartTime(date))
				{
					return true;
				}
			}
			if (date.DayOfWeek == DayOfWeek.Saturday)
			{
				if (!HebrewCalendarHelper.IsAfterEndTime(date))
				{
					return true;
				}
			}
			// The same holiday month is number 12 in a common year and 13 in a leap year.
			if ((month == 12 && !isLeapYear) || (month == 13 && isLeapYear))
			{
				if (dayOfMonth == 29 && HebrewCalendarHelper.IsAfterStartTime(date))
				{
					return true;
				}
			}
			if (month == 1)
			{
				if (dayOfMonth == 1)
				{
					return true;
				}
				if (dayOfMonth == 9 || dayOfMonth == 14 || dayOfMonth == 21)
				{
					if (HebrewCalendarHelper.IsAfterStartTime(date))
					{
						return true;
					}
				}
				if (dayOfMonth == 2 || dayOfMonth == 10 || dayOfMonth == 15 || dayOfMonth == 22)
				{
					if (!HebrewCalendarHelper.IsAfterEndTime(date))
					{
						return true;
					}
				}
			}
			// Every later month moves up one in a leap year, so each check tests both numbers.
			if ((month == 7 && !isLeapYear) || (month == 8 && isLeapYear))
			{
				if (dayOfMonth == 14 || dayOfMonth == 20)
				{
					if (HebrewCalendarHelper.IsAfterStartTime(date))
					{
						return true;
					}
				}
				if (dayOfMonth == 15 || dayOfMonth == 21)
				{
					if (!HebrewCalendarHelper.IsAfterEndTime(date))
					{
						return true;
					}
				}
			}
			if ((month == 9 && !isLeapYear) || (month == 10 && isLeapYear))
			{
				if (dayOfMonth == 5 && HebrewCalendarHelper.IsAfterStartTime(date))
				{
					return true;
				}
				if (dayOfMonth == 6 && !HebrewCalendarHelper.IsAfterEndTime(date))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Always returns false, so every check that needs it can never succeed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsAfterStartTime(DateTime date)
		{
			return false;
		}

		/// <summary>
		/// Always returns true, so every check that requires it to be false can never succeed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsAfterEndTime(DateTime date)
		{
			return true;
		}

		/// <summary>
		/// Plain holder for a Hebrew year, month and day plus whether that year is a leap year.
		/// </summary>
		public class HebrewDate
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int year;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int month;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int day;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private bool isLeapYear;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public int GetYear()
			{
				return this.year;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetYear(int value)
			{
				this.year = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public int GetMonth()
			{
				return this.month;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetMonth(int value)
			{
				this.month = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public int GetDay()
			{
				return this.day;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetDay(int value)
			{
				this.day = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool GetIsLeapYear()
			{
				return this.isLeapYear;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetIsLeapYear(bool value)
			{
				this.isLeapYear = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string ToString()
			{
				return string.Concat(new string[]
				{
					this.GetDay().ToString(),
					CryptoHelper.DecryptResourceString(992),
					this.GetMonth().ToString(),
					CryptoHelper.DecryptResourceString(992),
					this.GetYear().ToString()
				});
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string FormatDate()
			{
				// The year is reduced modulo 1000 before conversion, so 5785 prints as 785. In a leap
				// year the months after the inserted one (6) take the name one number lower.
				return HebrewCalendarHelper.ToHebrewNumeral(this.GetDay()) + CryptoHelper.DecryptResourceString(992) + HebrewCalendarHelper.GetMonthName(this.GetIsLeapYear() && this.GetMonth() > 6 ? this.GetMonth() - 1 : this.GetMonth()) + CryptoHelper.DecryptResourceString(992) + HebrewCalendarHelper.ToHebrewNumeral(this.GetYear() % 1000);
			}
		}
	}
}
