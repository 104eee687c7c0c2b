// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace ITS_mcdam
{
	internal struct IBufferGetData { internal long Pointer; }
	internal struct IBufferGetPriceVolumes { internal long Pointer; }
	internal struct IRequestInfo { internal long Pointer; }
	internal struct IRequestRTInfo { internal long Pointer; }
	internal struct ImcSeria { internal long Pointer; }
	internal struct ImcSeriaDataAccess { internal long Pointer; }
	internal struct ImcSeriaDataAccessTPO { internal long Pointer; }
	internal struct ImcSeriesManage { internal long Pointer; }
}
