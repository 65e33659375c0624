/*
 * Runs a PDI read as an IEC 61131 function block. Each call, __Process copies the inputs and the
 * pointer, length and type handle of both ANY buffers into CPdiRead, runs its Process, then copies
 * DataCnt, Ndr and Error back to the outputs. CPdiRead calls Plc.PdiRead only on a rising edge of
 * Req.
 */
using System;
using System.Iec61131Lib;
using Eclr;

namespace fb_pdi_read 
{
	[FUNCTION_BLOCK]
	public class PDI_READ
	{
		[VAR_INPUT("BOOL")]
		public bool REQ;
		[VAR_INPUT("WORD")]
		public UInt16 SLOT;
		[VAR_INPUT("BYTE")]
		public byte SUBSLOT;
		[VAR_INPUT("WORD")]
		public UInt16 INDEX;
		[VAR_INPUT("BYTE")]
		public byte SUBINDEX;
		[VAR_IN_OUT("ANY")]
		public Any RD_1;
		[VAR_OUTPUT("BYTE")]
		public byte DATA_CNT;
		[VAR_OUTPUT("BOOL")]
		public bool NDR;
		[VAR_OUTPUT("BOOL")]
		public bool ERROR;
		[VAR_IN_OUT("ANY")]
		public Any STATUS;
		CPdiRead PdiRead;

		public PDI_READ()
		{
			this.PdiRead = new CPdiRead();
			this.PdiRead.DataCnt = 0;
			this.PdiRead.Ndr = false;
			this.PdiRead.Error = false;
		}

		public void __Init()
		{
		}
		
		public unsafe void __Process()
		{
			PdiRead.Req = this.REQ;
			PdiRead.Slot = this.SLOT;
			PdiRead.Subslot = this.SUBSLOT;
			PdiRead.Index = this.INDEX;
			PdiRead.Subindex = this.SUBINDEX;
			
			PdiRead.TypeRD = RD_1.pRuntimeTypeHandle;
			PdiRead.LenRD = RD_1.nLength;
			PdiRead.TypeStatus = STATUS.pRuntimeTypeHandle;
			PdiRead.LenStatus = STATUS.nLength;
			PdiRead.RD_1 = RD_1.pValue;
			PdiRead.Status = STATUS.pValue;

			this.PdiRead.Process();

			this.DATA_CNT = this.PdiRead.DataCnt;
			this.NDR = this.PdiRead.Ndr;
			this.ERROR = this.PdiRead.Error;
		}
	}
}

[Native()]
public class CPdiRead
{
	public bool Req;
	public UInt16 Slot;
	public byte Subslot;
	public UInt16 Index;
	public byte Subindex;
	public byte DataCnt;
	public bool Ndr;
	public bool Error;
	public unsafe void* RD_1 = null;
	public UIntPtr TypeRD;
	public UInt32 LenRD = 0;
	public unsafe void* Status = null;
	public UIntPtr TypeStatus;
	public UInt32 LenStatus = 0;
	bool ReqOld;
	
	~CPdiRead()
	{}
	
	public unsafe void Process()
	{
		// Both flags are cleared every call, so each stays true for only the call that handled the
		// edge.
		Ndr = false;
		Error = false;
		// ReqOld holds the previous call's Req, so REQ going false, true, true reads once, on the
		// second call.
		if (Req && !ReqOld)
		{
			byte[] data;
			UInt16 code = Plc.PdiRead(Slot, Subslot, Index, Subindex, out data);
			if (code == 0)
			{
				// Never copies past RD_1: 10 returned bytes with LenRD 4 gives DataCnt 4.
				DataCnt = (byte)Math.Min(data.Length, LenRD);
				for (int i = 0; i < DataCnt; i++)
					((byte*)RD_1)[i] = data[i];
				Ndr = true;
			}
			else
				Error = true;
			// The code is written on success and failure alike, and only if Status has room for
			// two bytes.
			if (LenStatus >= 2)
				*(UInt16*)Status = code;
		}
		ReqOld = Req;
	}
}
