// Stand-in for the trading platform's API (PowerLanguage): only the members this library calls.
namespace PowerLanguage
{
	internal enum ETickTradedSide { ttsUnknown = 0, ttsAsk = 1, ttsBid = 2 }

	internal enum ETickTradedSideEx { ttseUnknown, ttseAtAsk, ttseAtBid, ttseAtOrAboveAsk, ttseAtOrBelowBid, ttseOutsideBidAsk }

	internal enum EBarState { bsClose = 0, bsInProgress = 1, bsInvalid = 2 }

	internal enum EResolution { Tick = 0, Minute = 1, Hour = 2, Day = 3, Week = 4, Month = 5, Year = 6 }

	internal class InstrumentDataRequest
	{
		internal string DataFeed;
	}

	internal interface ISymbolsStorageCallback
	{
	}
}
