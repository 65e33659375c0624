// Stand-in for the PLC's eCLR library, which ships with its engineering tools: only what src/ uses.
using System;

namespace Eclr
{
	public class FUNCTION_BLOCK : Attribute { }
	public class Native : Attribute { }
	public class VAR_INPUT : Attribute { public VAR_INPUT(string type) { } }
	public class VAR_OUTPUT : Attribute { public VAR_OUTPUT(string type) { } }
	public class VAR_IN_OUT : Attribute { public VAR_IN_OUT(string type) { } }
}

namespace System.Iec61131Lib
{
	public unsafe struct Any
	{
		public UIntPtr pRuntimeTypeHandle;
		public UInt32 nLength;
		public void* pValue;
	}
}
