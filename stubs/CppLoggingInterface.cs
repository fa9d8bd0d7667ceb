// Stand-in for the outside logging library CppLoggingInterface, which is not to be had here.
// It holds only what the module names of it: the LogTracer class and its constructor and destructor,
// which Module1 imported. A tracer keeps the name of the log service it was made for; nothing is logged.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace CppLoggingInterface.Log
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct LogTracer
	{
		private long data;
	}
}

internal partial class Module1
{
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe CppLoggingInterface.Log.LogTracer* ConstructLogTracer(CppLoggingInterface.Log.LogTracer* _This, std.@string* i_logServiceName)
    {
        *(std.@string**)_This = i_logServiceName;
        return _This;
    }

    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void DestroyLogTracer(CppLoggingInterface.Log.LogTracer* _This)
    {
        *(std.@string**)_This = null;
    }
}
