// Stand-in for the PLC: its local bus devices' PDI objects, keyed "SLOT SUBSLOT INDEX SUBINDEX",
// and its task, which calls one PDI_READ each cycle.
using System;
using System.Collections.Generic;

static class Plc
{
	public static Dictionary<string, byte[]> Objects = new Dictionary<string, byte[]>();

	public static UInt16 PdiRead(UInt16 slot, byte subslot, UInt16 index, byte subindex, out byte[] data)
	{
		return Objects.TryGetValue(slot + " " + subslot + " " + index + " " + subindex, out data) ? (UInt16)0 : (UInt16)0x0607;
	}

	static unsafe void Main(string[] args)
	{
		foreach (string line in System.IO.File.ReadAllLines(args[0]))
		{
			int at = line.LastIndexOf(' ');
			Objects[line.Substring(0, at)] = Convert.FromHexString(line.Substring(at + 1));
		}
		fb_pdi_read.PDI_READ block = new fb_pdi_read.PDI_READ();
		block.SLOT = UInt16.Parse(args[1]);
		block.SUBSLOT = byte.Parse(args[2]);
		block.INDEX = UInt16.Parse(args[3]);
		block.SUBINDEX = byte.Parse(args[4]);
		byte* rd = stackalloc byte[64];
		UInt16* status = stackalloc UInt16[2];
		block.RD_1.pValue = rd;
		block.RD_1.nLength = 64;
		block.STATUS.pValue = status;
		block.STATUS.nLength = 4;
		block.__Init();
		for (int cycle = 0; cycle < 10 && !block.NDR && !block.ERROR; cycle++)
		{
			block.REQ = cycle > 0;
			block.__Process();
		}
		Console.WriteLine("NDR=" + block.NDR + " ERROR=" + block.ERROR + " DATA_CNT=" + block.DATA_CNT + " STATUS=" + status[0].ToString("X4") + " RD_1=" + Convert.ToHexString(new ReadOnlySpan<byte>(rd, block.DATA_CNT)));
	}
}
