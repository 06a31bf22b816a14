/*
 * Flags enum of shop item types; All is 15, covering the first four types but not ConsumableKit at
 * 16.
 */
using System;

[Flags]
public enum ShopItemType : int
{
    None = 0,
	Vehicle = 1,
	Module = 2,
	Pattern = 4,
	Decal = 8,
	ConsumableKit = 16,
	All = 15
}
