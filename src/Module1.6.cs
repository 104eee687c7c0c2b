using System;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
	// The flags start set; ClearFlagGt, ClearFlagHk and ClearFlagJk can only clear them.
	internal static bool avs = true;

	internal static bool avt = true;

	internal static bool avu = true;

	internal static BugSlayerUtil.BugSlayerClient* aum;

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
		tsDateTime.EMonth january = tsDateTime.EMonth.January;
		tsDateTime.EMonth december = tsDateTime.EMonth.December;
		if (!IsShortInMonthRange(&aDate->Month, &january, &december))
		{
			return false;
		}
		int first = 1;
		int last = DateTime.DaysInMonth(aDate->Year, aDate->Month);
		if (!IsShortInRange(&aDate->Day, &first, &last))
		{
			return false;
		}
		*aDays = (int)(new DateTime(aDate->Year, aDate->Month, aDate->Day).ToOADate());
		return true;
	}

	/// <summary>True for a failure code (severity bit set); with raise, the failure is thrown.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CheckErrorCode(uint code, [MarshalAs(UnmanagedType.U1)] bool raise)
	{
		bool failed = (int)code < 0;
		if (failed && raise)
		{
			_com_issue_error((int)code);
		}
		return failed;
	}
}
