using System;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
	// The flags start set; ClearFlagGt, ClearFlagHk and ClearFlagJk can only clear them.
	internal static bool avs = true;

	internal static bool avt = true;

	internal static bool avu = true;

	internal static BugSlayerUtil.BugSlayerClient* CurrentBugSlayerClient;

	internal static int ToSecondsOfDay(int aHour, int aMinute, int aSecond)
	{
		return aHour * 3600 + aMinute * 60 + aSecond;
	}

	/// <summary>
	/// True when the month and the day exist in the Gregorian calendar; a valid date's day number
	/// (days since 1899-12-30, as GetDayNumber counts) is written to aDays.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsValidDateCore(tsDateTime.TDate* aDate, int* aDays)
	{
		int first = 1, lastYear = 9999;
		tsDateTime.EMonth january = tsDateTime.EMonth.January;
		tsDateTime.EMonth december = tsDateTime.EMonth.December;
		if (!IsShortInRange(&aDate->Year, &first, &lastYear) || !IsShortInMonthRange(&aDate->Month, &january, &december))
		{
			return false;
		}
		// February has 28 or 29 days; the other months alternate 31 and 30, July and August both 31.
		int lastDay = aDate->Month == 2 ? (IsLeapYear(aDate->Year) ? 29 : 28) : 30 + ((aDate->Month + aDate->Month / 8) & 1);
		if (!IsShortInRange(&aDate->Day, &first, &lastDay))
		{
			return false;
		}
		*aDays = (int)new DateTime(aDate->Year, aDate->Month, aDate->Day).ToOADate();
		return true;
	}

	/// <summary>True for a failure code: its severity bit is set. The second argument is not used by this check.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CheckErrorCode(uint code, [MarshalAs(UnmanagedType.U1)] bool unused)
	{
		return (int)code < 0;
	}
}
