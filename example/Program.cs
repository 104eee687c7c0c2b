// The library's start: decodes status words, converts a date, fills and searches a bar buffer,
// looks up exchanges and raises an alert, printing what the library returns.
using System;
using System.Collections.Generic;
using ITS_MessageCenter.alerts_sender;
using PowerLanguage.PLDataLoader.Native;
using PowerLanguage.PLDataLoader.o;

unsafe
{
	// Prints what the library's decoders return for two sample tick status words and two sample
	// bar status words.
	Console.WriteLine($"tick 0x10000: {Module1.DecodeTradedSide(0x10000)}, 0x2000: {Module1.DecodeTradedSideEx(0x2000)}, bar 0x1: {Module1.DecodeBarState(1)}, bar 0x9: {Module1.DecodeBarState(9)}");

	tsDateTime.SDateTime date;
	// The date is set first, and then SetTimeFromParts sets 09:30 on that same date.
	Module1.SetDateFromDateTime(&date, new DateTime(2024, 3, 15));
	Module1.SetTimeFromParts(&date, 9, 30, 0, 0);
	// Dividing by 10,000,000 turns a count of 100-nanosecond ticks into whole seconds.
	Console.WriteLine($"2024-03-15 09:30 is day {Module1.GetDayNumber(&date)}, {Module1.GetTimeOfDayTicks(&date, (long*)&date) / 10000000} s into it");

	BarBufferHandle buffer;
	Module1.AllocBarBuffer(&buffer, 5);
	ITS_DataSeriesBuffer.SBar* bars = Module1.GetBarBuffer(&buffer);
	// Each SBar is 96 bytes. The loop writes a date at each bar's start and a double price into
	// its second 8-byte word, giving bars dated 11 to 15 March with prices 100 to 104.
	for (int i = 0; i < 5; i++)
	{
		Module1.SetDateFromDateTime((tsDateTime.SDateTime*)(bars + i), new DateTime(2024, 3, 11 + i));
		((double*)(bars + i))[1] = 100.0 + i;
	}
	data_filter filter;
	Module1.SetDateFromDateTime(&filter.From, new DateTime(2024, 3, 13));
	Module1.SetDateFromDateTime(&filter.To, new DateTime(2024, 3, 20));
	// The search covers [bars, bars + 5) with a filter from 13 to 20 March. The bar dated 13 March
	// is the third one written, at index 2 with price 102.
	ITS_DataSeriesBuffer.SBar* found = (ITS_DataSeriesBuffer.SBar*)Module1.FindBarMatch(bars, bars + 5, filter);
	Console.WriteLine($"first bar from 2024-03-13: #{found - bars}, price {((double*)found)[1]}");
	// The buffer is freed only after found has been read, because found points into it.
	Module1.FreeBarBuffer(&buffer);

	CSymbolStorageImpl storage;
	Module1.InitSymbolStorage(&storage);
	Console.WriteLine($"exchange CME: {Module1.LookupExchangeIndex(&storage, "CME")}, XYZ: {Module1.LookupExchangeIndex(&storage, "XYZ")} (UNDEF)");

	CAlertGenerator generator;
	Module1.CreateAlertGenerator(&generator);
	// A zeroed CAlertObj is an empty map with no head node yet; the head is made on first use.
	CAlertObj alert = default;
	AddField(&alert, "Symbol", "ESZ4");
	AddField(&alert, "Price", 5000.25);
	Module1.RaiseAlert(&generator, &alert);
	foreach (KeyValuePair<string, object> field in (List<KeyValuePair<string, object>>)Module1.ReceivedAlerts[0])
	{
		Console.WriteLine($"alert field {field.Key} = {field.Value}");
	}
	// The alert is disposed before the generator, the reverse of the order they were created.
	Module1.DisposeAlert(&alert);
	Module1.DisposeAlertGenerator(&generator);
}

// Adds one field to the alert map: a BSTR key and a VARIANT built from value's text, converted to
// a double VARIANT when value is a double and kept as a BSTR otherwise.
static unsafe void AddField(CAlertObj* alert, string name, object value)
{
	BstrWrapper key;
	Module1.InitBstr(&key);
	Module1.AssignBstr(&key, name);
	_variant_t text, field;
	Module1.InitVariant(&text);
	Module1.InitVariant(&field);
	*(ushort*)&text = Module1.VT_BSTR;
	*(char**)((byte*)&text + 8) = Module1.SysAllocString(value.ToString());
	Module1.ChangeVariantType(&field, value is double ? Module1.VT_R8 : Module1.VT_BSTR, &text);
	std.BstrValue pair;
	Module1.ConstructBstrVariantPair(&pair, &key, &field);
	std.BstrMapIterator inserted;
	Module1.InsertBstrPair((std.BstrTree*)alert, &inserted, default, &pair);
	Module1.FreeBstr(&key);
	Module1.ClearVariant(&text);
	Module1.ClearVariant(&field);
	// The pair's key at offset 0 and its VARIANT at offset 8 are released separately, matching the
	// layout DestroyBstrVariantPair frees.
	Module1.FreeBstr((BstrWrapper*)&pair);
	Module1.ClearVariant((_variant_t*)((byte*)&pair + 8));
}
