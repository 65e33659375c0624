// Stand-in for the PLC: its local bus devices' PDI objects, keyed "SLOT SUBSLOT INDEX SUBINDEX".
using System;
using System.Collections.Generic;

static class Plc
{
	public static Dictionary<string, byte[]> Objects = new Dictionary<string, byte[]>();

	public static UInt16 PdiRead(UInt16 slot, byte subslot, UInt16 index, byte subindex, out byte[] data)
	{
		return Objects.TryGetValue(slot + " " + subslot + " " + index + " " + subindex, out data) ? (UInt16)0 : (UInt16)0x0607;
	}
}
