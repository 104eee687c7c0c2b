internal static unsafe partial class Module1
{
	/// <summary>
	/// The image of string id inside its string-table block: the entries are length-prefixed, so
	/// the walk skips id &amp; 15 of them. Null when the string is empty or absent.
	/// </summary>
	internal static ATL.ATLSTRINGRESOURCEIMAGE* GetStringResourceImage(HINSTANCE__* hInstance, HRSRC__* hResource, uint id)
	{
		char* entry = (char*)LockResource(LoadResource(hInstance, hResource));
		char* end = (char*)((byte*)entry + SizeofResource(hInstance, hResource));
		for (uint index = id & 15U; index > 0U; index--)
		{
			entry += 1 + *entry;
		}
		return entry >= end || *entry == 0 ? null : (ATL.ATLSTRINGRESOURCEIMAGE*)entry;
	}
}
