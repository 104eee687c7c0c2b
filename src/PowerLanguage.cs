// Native types of this library: each is laid out as its callers read and write it through pointers.
namespace PowerLanguage
{
	namespace PLDataLoader
	{
		namespace Native
		{
			/// <summary>The host owns its request handler.</summary>
			internal struct CDataLoaderHost { internal boost.HandlerHolder Handler; }
			/// <summary>The handler's reference to its owner, as ReleaseHandlerIfPresent attaches it.</summary>
			internal struct CRequestHandlerImpl { internal boost.RequestHandlerRef Owner; }
			internal struct CRequestInfoWrapper { internal long Pointer; }
			/// <summary>Built by InitSymbolStorage's stages, in this order.</summary>
			internal struct CSymbolStorageImpl
			{
				internal ATL.CComAutoCriticalSection Lock;
				internal long Exchanges;
				internal std.NodeTree Symbols;
				internal GcHandleHolder Callback;
			}
			internal struct by_data_feed { internal long Pointer; }
			internal struct by_df_and_name { internal by_data_feed DataFeed; internal BstrWrapper Name; }
			internal struct by_df_and_name_and_category { internal by_df_and_name DataFeedAndName; internal int Category; }
			namespace details
			{
				internal struct NativeSink { internal long Pointer; }
			}
		}
		internal delegate void SendDataDelegate();
		namespace o
		{
			internal struct BarBufferHandle { internal long Pointer; }
			internal struct PriceVolumeBufferHandle { internal long Pointer; }
			internal struct TpoBarBufferHandle { internal long Pointer; }
			internal struct TpoBlockBufferHandle { internal long Pointer; }
			/// <summary>Accepts a bar whose date lies in [From, To].</summary>
			internal struct data_filter { internal tsDateTime.SDateTime From; internal tsDateTime.SDateTime To; }
		}
	}
}
