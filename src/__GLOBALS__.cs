/*
 * Declares managed views of native types plus a few managed helpers for a display test wrapper.
 * Most structs carry only a fixed byte size from StructLayout and one private field, so managed
 * code can size, allocate and pass them by pointer while their contents stay with native code.
 * DisplayDiagWrapper is the public entry point: its constructor allocates a native TestEvent, its
 * control and status methods forward to static Module1 functions, and Dispose(true) hands its
 * native pointers back to Module1. The msclr.interop classes copy strings into unmanaged buffers
 * and dispose helper objects held in marshal_context's list. The CrtImplementationDetails types
 * carry module-load errors and run registered shutdown handlers, newest first, when the domain
 * unloads or the process exits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;

namespace vc.cppcli.attributes.d
{
	/// <summary>
	/// Applies to the assembly and may repeat, so one assembly can carry many instances; the
	/// constructor stores nothing, so the name argument survives only in the attribute's metadata
	/// and never on an instance.
	/// </summary>
	[AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : System.Attribute
	{
		public CppInlineNamespaceAttribute(string name)
		{
		}
	}
}
namespace std
{
	/// <summary>
	/// NativeCppClass marks a native C++ type seen from managed code; Size 16 reserves sixteen
	/// bytes while the long field covers only the first eight, so the layout gives size and pointer
	/// identity but no readable fields.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct exception_ptr
	{
		private long data;

		/// <summary>
		/// SpecialName flags this static as special to the runtime; it only forwards the raw
		/// pointer unchanged to Module1.__ExceptionPtrDestroy and does nothing else with the memory
		/// it points to.
		/// </summary>
		[SpecialName]
		public static unsafe void Destroy(exception_ptr* pointer)
		{
			Module1.__ExceptionPtrDestroy(pointer);
		}
	}
	/// <summary>
	/// The one-byte structs in this namespace give empty native types a nonzero size, following the
	/// C++ rule that every object occupies at least one byte.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _Container_base0
	{
		private byte data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _Fake_allocator
	{
		private byte data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _Fake_proxy_ptr_impl
	{
		private byte data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _Iterator_base0
	{
		private byte data;
	}
	/// <summary>
	/// Reserves sixteen bytes, twice the width of its long field; only the total size is visible
	/// from C#.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct _Iterator_base12
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct random_device
	{
		private byte data;
	}
	/// <summary>
	/// Reserves 72 bytes; managed code sees only that size.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 72)]
	internal struct ios_base
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct vector_int_iterator
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct less
	{
		private byte data;
	}
	/// <summary>
	/// The @ prefix lets the C# keyword serve as the struct name; it and wstring each reserve 32
	/// bytes.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct @string
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct wstring
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct int_iterator
	{
		private long data;
	}
	/// <summary>
	/// The vector_ structs reserve 24 bytes, three 8-byte slots.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct vector_int
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct dp
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ostream
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ios
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct streambuf
	{
		private long data;
	}
	/// <summary>
	/// wstring_pair and string_pair share the 32-byte size of the string types above.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct wstring_pair
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct string_pair
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct vector_int_const_iterator
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct allocator_wchar
	{
		private byte data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct allocator_char
	{
		private byte data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct allocator_int
	{
		private byte data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct vector_int_pair
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ga
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct random_adaptor
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct gs
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct wstring_iterator
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct km
	{
		private byte data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct vector_mode_info
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct allocator_mode_info
	{
		private byte data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct vector_path_info
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct allocator_path_info
	{
		private byte data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct vector_rect
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct vector_monitor
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct wstring_const_iterator
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct allocator_rect
	{
		private byte data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct allocator_monitor
	{
		private byte data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct mode_info_pair
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct path_info_pair
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct rect_pair
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct monitor_pair
	{
		private long data;
	}
	/// <summary>
	/// The guard and storage structs below each reserve 8 bytes, one 64-bit slot.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct path_info_guard
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct mode_info_guard
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct mode_info_storage
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct path_info_storage
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct string_guard
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct rect_storage
	{
		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct monitor_storage
	{
		private long data;
	}
	/// <summary>
	/// The nested _Bxty is a separate 16-byte type scoped inside wstring_val, not a field of it;
	/// the outer struct's only declared field is the long.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct wstring_val
	{
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 16)]
		internal struct _Bxty
		{
			private long data;
		}

		private long data;
	}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct string_val
	{
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 16)]
		internal struct _Bxty
		{
			private long data;
		}

		private long data;
	}
}
namespace vc.cppcli.attributes.i
{
	/// <summary>
	/// Same pattern as the other CppInlineNamespaceAttribute classes: assembly-level, repeatable,
	/// and the name argument is not stored.
	/// </summary>
	[AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : System.Attribute
	{
		public CppInlineNamespaceAttribute(string name)
		{
		}
	}
}
namespace msclr.interop
{
	/// <summary>
	/// _Needs_Context is static, so one value, starting true, is shared by every type derived from
	/// this base.
	/// </summary>
	internal class context_node_base
	{
		public static bool _Needs_Context = true;
	}
	/// <summary>
	/// Holds a native buffer pointer and hands it to Module1.FreeBuffer when disposed, whether or
	/// not disposing is true.
	/// </summary>
	internal class NativeBufferHandle : context_node_base, IDisposable
	{
		private unsafe sbyte* _ptr;

		/// <summary>
		/// ReleaseBuffer and ReleaseBufferOnFinalize do identical work; GC.KeepAlive(this) keeps
		/// the object reachable until FreeBuffer returns, so it can't be collected mid-call.
		/// </summary>
		private unsafe void ReleaseBuffer()
		{
			Module1.FreeBuffer(_ptr);
			GC.KeepAlive(this);
		}

		private unsafe void ReleaseBufferOnFinalize()
		{
			Module1.FreeBuffer(_ptr);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Both branches end in Module1.FreeBuffer(_ptr): the disposing branch calls it directly,
		/// the other goes through ReleaseBufferOnFinalize.
		/// </summary>
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Module1.FreeBuffer(_ptr);
				GC.KeepAlive(this);
			}
			else
			{
				ReleaseBufferOnFinalize();
			}
		}

		/// <summary>
		/// SuppressFinalize after Dispose(true) removes this object from finalization.
		/// </summary>
		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
	internal partial class UnicodeBufferMarshaler : context_node_base, IDisposable
	{
		/// <summary>
		/// The sole record of the HGlobal block made in the constructor; Dispose needs it to free
		/// that block.
		/// </summary>
		private nint _ip;

		/// <summary>
		/// Copies _from_object into unmanaged memory as a null-terminated UTF-16 string and writes
		/// its address into the caller's char* slot. For a null string StringToHGlobalUni returns
		/// zero, so the slot receives null. The address stays usable only until Dispose frees the
		/// block.
		/// </summary>
		public unsafe UnicodeBufferMarshaler(char** _to_object, string _from_object)
		{
			_ip = Marshal.StringToHGlobalUni(_from_object);
			*_to_object = (char*)_ip.ToPointer();
			GC.KeepAlive(this);
		}

		private void FreeUnicodeBuffer()
		{
			Marshal.FreeHGlobal(_ip);
		}

		private void ReleaseBuffer()
		{
			FreeUnicodeBuffer();
		}

		/// <summary>
		/// Both branches free the same way, since FreeHGlobal needs no other managed object.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FreeUnicodeBuffer();
			}
			else
			{
				FreeUnicodeBuffer();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
	/// <summary>
	/// Disposes the helper objects in its list together; only Dispose() reaches CleanUp, because
	/// Dispose(false) does nothing.
	/// </summary>
	internal class marshal_context : IDisposable
	{
		/// <summary>
		/// readonly fixes only the list reference; entries can still be added, and CleanUp visits
		/// them in insertion order.
		/// </summary>
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		/// <summary>
		/// Walks the list front to back and disposes each entry that implements IDisposable,
		/// skipping the rest. For an empty list the first MoveNext is false and nothing runs.
		/// Example: a list holding a UnicodeBufferMarshaler and a plain string disposes the
		/// marshaler and skips the string.
		/// </summary>
		private void CleanUp()
		{
			LinkedList<object>.Enumerator enumerator = _clean_up_list.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					if (enumerator.Current is IDisposable disposable)
					{
						disposable.Dispose();
					}
				}
				while (enumerator.MoveNext());
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				CleanUp();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
namespace msclr.interop.details
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct char_buffer
	{
		private long data;
	}
}
namespace Diagnostic
{
	/// <summary>
	/// One byte in size, which is why DisplayDiagWrapper asks Module1.@new for exactly 1 byte.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	public struct TestEvent
	{
		private byte data;
	}
}
namespace DisplayDiagEvents
{
	/// <summary>
	/// Reserves 8 bytes; DisplayDiagWrapper refers to it only by pointer.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	public struct DISPLAY_DEVICE_INFO
	{
		private long data;
	}
	/// <summary>
	/// The constructor creates the native TestEvent, the test methods forward to Module1 statics,
	/// and Dispose(true) gives back the native pointers through ReleaseResources.
	/// </summary>
	public class DisplayDiagWrapper : IDisposable
	{
		public unsafe Diagnostic.TestEvent* DisplayTest;

		/// <summary>
		/// Zeroed in the constructor and again when displayInfo is released; GetDisplayCount widens
		/// it to int.
		/// </summary>
		public ushort displayCount;

		public ushort ActiveIndex;

		/// <summary>
		/// Starts null; ReleaseResources passes it to FreeBuffer only when it is non-null.
		/// </summary>
		public unsafe DISPLAY_DEVICE_INFO* displayInfo;

		/// <summary>
		/// Empty until SetTestResult writes the pass or fail message.
		/// </summary>
		public string TestResults;

		/// <summary>
		/// Both normal branches set constructed to true, so the finally block deletes the 1-byte
		/// allocation only when ConstructTestEvent throws, and the exception then leaves the
		/// constructor. A null allocation yields DisplayTest == null without an error.
		/// </summary>
		public unsafe DisplayDiagWrapper()
		{
			Diagnostic.TestEvent* ptr = (Diagnostic.TestEvent*)Module1.@new(1ul);
			bool constructed = false;
			Diagnostic.TestEvent* displayTest;
			try
			{
				if (ptr != null)
				{
					displayTest = Module1.ConstructTestEvent(ptr);
					constructed = true;
				}
				else
				{
					displayTest = null;
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(ptr, 1ul);
				}
			}
			// Assigned after the try block completes, so DisplayTest is set only from a finished
			// construction.
			DisplayTest = displayTest;
			TestResults = "";
			displayCount = 0;
			ActiveIndex = 0;
			displayInfo = null;
		}

		/// <summary>
		/// Each pointer is nulled after release, so a second call finds both null and does nothing;
		/// displayCount drops to 0 together with displayInfo so the count does not outlive its
		/// buffer.
		/// </summary>
		private unsafe void ReleaseResources()
		{
			if (DisplayTest != null)
			{
				Module1.delete(DisplayTest, 1ul);
				DisplayTest = null;
			}
			if (displayInfo != null)
			{
				Module1.FreeBuffer(displayInfo);
				displayInfo = null;
				displayCount = 0;
			}
		}

		/// <summary>
		/// Passes timeout through unchanged to Module1.setTimeoutValue; KeepAlive holds the wrapper
		/// until that call returns.
		/// </summary>
		public void TimeoutValue(uint timeout)
		{
			Module1.setTimeoutValue(timeout);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Only true reaches Module1.CancelTest; false does nothing, so this method cannot undo a
		/// cancel.
		/// </summary>
		public void SetCancel([MarshalAs(UnmanagedType.U1)] bool flag)
		{
			if (flag)
			{
				Module1.CancelTest();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Any nonzero result from Module1.DisplayPatternTest becomes true and zero becomes false;
		/// U1 marshals the bool as one byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool RunDisplayTest()
		{
			bool result = Module1.DisplayPatternTest() != 0;
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Like the three getters after it, this forwards a single Module1 status query and returns
		/// its bool unchanged.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetRepairCancel()
		{
			bool result = Module1.IsRepairTestCancelled();
			GC.KeepAlive(this);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetRepairFailed()
		{
			bool result = Module1.IsRepairTestFailed();
			GC.KeepAlive(this);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetIncorrectEntry()
		{
			bool result = Module1.IsIncorrectValueEntered();
			GC.KeepAlive(this);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetRepairTimeout()
		{
			bool result = Module1.IsRepairTestTimeout();
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// true gives "Display Test Passed", false gives "Display Test Failed"; nothing here reads
		/// TestResults back.
		/// </summary>
		public void SetTestResult([MarshalAs(UnmanagedType.U1)] bool result)
		{
			if (result)
			{
				TestResults = "Display Test Passed";
			}
			else
			{
				TestResults = "Display Test Failed";
			}
		}

		/// <summary>
		/// Stores Index as given; GetActiveDisplayIndex returns the same value.
		/// </summary>
		public void SetActiveDisplayIndex(ushort Index)
		{
			ActiveIndex = Index;
		}

		public ushort GetActiveDisplayIndex()
		{
			return ActiveIndex;
		}

		public int GetDisplayCount()
		{
			return displayCount;
		}

		/// <summary>
		/// ReleaseResources runs only when disposing is true, as it is when called from Dispose().
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
namespace vc.cppcli.attributes.f
{
	/// <summary>
	/// Same assembly-level, repeatable attribute pattern as in the other vc.cppcli.attributes
	/// namespaces.
	/// </summary>
	[AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : System.Attribute
	{
		public CppInlineNamespaceAttribute(string name)
		{
		}
	}
}
namespace vc.cppcli.attributes.e
{
	[AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : System.Attribute
	{
		public CppInlineNamespaceAttribute(string name)
		{
		}
	}
}
namespace vc.cppcli.attributes.j
{
	[AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : System.Attribute
	{
		public CppInlineNamespaceAttribute(string name)
		{
		}
	}
}
namespace vc.cppcli.attributes.l
{
	[AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : System.Attribute
	{
		public CppInlineNamespaceAttribute(string name)
		{
		}
	}
}
namespace CrtImplementationDetails
{
	/// <summary>
	/// Reserves 8 bytes.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct LanguageSupport
	{
		private long data;
	}
	/// <summary>
	/// Its only member, NotStarted, has value 0, which is also the enum's default.
	/// </summary>
	internal enum Progress
	{
		NotStarted
	}
	internal class ThisModule
	{
	}
	/// <summary>
	/// Declaring a type named Exception shadows System.Exception inside this namespace, which is
	/// why the exception types here name System.Exception in full. The protected constructor
	/// rebuilds the object from serialized data.
	/// </summary>
	[Serializable]
	internal class Exception : System.Exception
	{
		protected Exception(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public Exception(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}

		public Exception(string message)
			: base(message)
		{
		}
	}
	[Serializable]
	internal class ModuleLoadException : System.Exception
	{
		/// <summary>
		/// Message text for a second exception raised while the first load failure is still being
		/// handled.
		/// </summary>
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

		protected ModuleLoadException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public ModuleLoadException(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}

		public ModuleLoadException(string message)
			: base(message)
		{
		}
	}
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		/// <summary>
		/// ToString fills the placeholders in order: 0 the runtime type, 1 the message, 2 the inner
		/// (primary) exception text, 3 the nested exception text.
		/// </summary>
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		private System.Exception nestedException;

		/// <summary>
		/// Reads the "NestedException" entry that GetObjectData writes; the two key strings must
		/// match, because GetValue throws when the key is missing.
		/// </summary>
		protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
			GC.KeepAlive(this);
		}

		public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}

		public System.Exception NestedException
		{
			get
			{
				return nestedException;
			}
			set
			{
				nestedException = value;
			}
		}

		/// <summary>
		/// Each absent part becomes string.Empty. Example: message "load failed", an inner
		/// exception and no nested one yields the type name, ": load failed", the inner exception's
		/// text between the primary markers, and an empty block between the nested markers.
		/// </summary>
		public override string ToString()
		{
			string innerText;
			if (base.InnerException != null)
			{
				innerText = base.InnerException.ToString();
			}
			else
			{
				innerText = string.Empty;
			}
			string nestedText;
			if (NestedException != null)
			{
				nestedText = NestedException.ToString();
			}
			else
			{
				nestedText = string.Empty;
			}
			string message;
			if (base.Message != null)
			{
				message = base.Message;
			}
			else
			{
				message = string.Empty;
			}
			object[] args = new object[4]
			{
				GetType(),
				message,
				innerText,
				nestedText
			};
			string result = string.Format(formatString, args);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Writes the nested exception after the base data, under the key the serialization
		/// constructor reads.
		/// </summary>
		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("NestedException", NestedException, typeof(System.Exception));
			GC.KeepAlive(this);
		}
	}
	/// <summary>
	/// Derives from Stack, so the newest handler is on top and enumeration runs it first. Example:
	/// AddHandler(A) then AddHandler(B) means B runs before A on unload.
	/// </summary>
	internal class ModuleUninitializer : Stack
	{
		/// <summary>
		/// Guards both Push and the handler walk, so registration and shutdown do not interleave.
		/// </summary>
		private static object @lock;

		/// <summary>
		/// The one instance, created by the static constructor; the private constructor prevents
		/// any other.
		/// </summary>
		internal static ModuleUninitializer _ModuleUninitializer;

		/// <summary>
		/// Monitor.Enter sets lockTaken only once the lock is held, so the finally exits only a
		/// lock actually taken. PrepareDelegate prepares the handler ahead of time so it can run
		/// during shutdown without further preparation.
		/// </summary>
		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockTaken = false;
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
				Push(handler);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		/// <summary>
		/// Creates the lock before the instance, so the lock exists before AddHandler can be
		/// reached through _ModuleUninitializer.
		/// </summary>
		[SecurityCritical]
		static ModuleUninitializer()
		{
			@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}

		/// <summary>
		/// Subscribes one handler to both DomainUnload and ProcessExit, so the registered handlers
		/// run on whichever of these events the runtime raises.
		/// </summary>
		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			EventHandler value = SingletonDomainUnload;
			AppDomain.CurrentDomain.DomainUnload += value;
			AppDomain.CurrentDomain.ProcessExit += value;
		}

		/// <summary>
		/// Invokes every registered handler under the lock with the event's own source and
		/// arguments. A throwing handler ends the loop early, while the finally blocks still
		/// dispose the enumerator, if it implements IDisposable, and release the lock.
		/// </summary>
		[SecurityCritical]
		[PrePrepareMethod]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockTaken = false;
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				System.Collections.IEnumerator enumerator = GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						((EventHandler)enumerator.Current)(source, arguments);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}
	}
	/// <summary>
	/// Carries no message of its own; the parameterless constructor is the only public one.
	/// </summary>
	[Serializable]
	internal class OpenMPWithMultipleAppdomainsException : System.Exception
	{
		protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public OpenMPWithMultipleAppdomainsException()
		{
		}
	}
}
namespace a
{
	/// <summary>
	/// Reserves 128 bytes.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 128)]
	internal struct name_buffer
	{
		private long data;
	}
}
namespace d
{
	/// <summary>
	/// A one-byte type given the minimum object size; namespaces d and i each declare one, so the
	/// two are distinct types.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct __clr_placement_new_t
	{
		private byte data;
	}
}
namespace i
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct __clr_placement_new_t
	{
		private byte data;
	}
}
namespace vc.cppcli.attributes.k
{
	[AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : System.Attribute
	{
		public CppInlineNamespaceAttribute(string name)
		{
		}
	}
}
namespace vc.cppcli.attributes.g
{
	[AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : System.Attribute
	{
		public CppInlineNamespaceAttribute(string name)
		{
		}
	}
}
/// <summary>
/// NativeBlock35 through NativeBlock52 each reserve the byte count in their name, with a long as
/// the only declared field; UnsafeValueType marks them for the runtime's buffer-overrun checking.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 35)]
[UnsafeValueType]
internal struct NativeBlock35
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 36)]
[UnsafeValueType]
internal struct NativeBlock36
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 37)]
[UnsafeValueType]
internal struct NativeBlock37
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 38)]
[UnsafeValueType]
internal struct NativeBlock38
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 39)]
[UnsafeValueType]
internal struct NativeBlock39
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 40)]
[UnsafeValueType]
internal struct NativeBlock40
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 41)]
[UnsafeValueType]
internal struct NativeBlock41
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 42)]
[UnsafeValueType]
internal struct NativeBlock42
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 43)]
[UnsafeValueType]
internal struct NativeBlock43
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 44)]
[UnsafeValueType]
internal struct NativeBlock44
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 45)]
[UnsafeValueType]
internal struct NativeBlock45
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 47)]
[UnsafeValueType]
internal struct NativeBlock47
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 49)]
[UnsafeValueType]
internal struct NativeBlock49
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 50)]
[UnsafeValueType]
internal struct NativeBlock50
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 51)]
[UnsafeValueType]
internal struct NativeBlock51
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 52)]
[UnsafeValueType]
internal struct NativeBlock52
{
	private long data;
}
/// <summary>
/// The A and B series repeat the sizes 20, 28, 36 and 44 with an int field instead of a long, so
/// they need only 4-byte alignment; blocks of equal size stay separate types.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct NativeBlock20A
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct NativeBlock28A
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct NativeBlock36A
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct NativeBlock44A
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct NativeBlock20B
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct NativeBlock28B
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct NativeBlock36B
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct NativeBlock44B
{
	private int data;
}

/// <summary>
/// Twelve bytes with an int field, so it is 4-byte aligned.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct NativeBlock12
{
	private int data;
}

/// <summary>
/// Reserves 64 bytes; the nested ModeInfoStorage is a separate 48-byte explicit-layout type whose
/// only field sits at offset 0.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct DISPLAYCONFIG_MODE_INFO
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	[UnsafeValueType]
	internal struct ModeInfoStorage
	{
		[FieldOffset(0)]
		private long data;
	}

	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 72)]
[UnsafeValueType]
internal struct DISPLAYCONFIG_PATH_INFO
{
	private int data;
}
/// <summary>
/// Four bytes; like the handle structs below, it is meant to be used through a pointer.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DPI_AWARENESS_CONTEXT__
{
	private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct EHExceptionRecord
{
	[NativeCppClass]
	[CLSCompliant(false)]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	public struct EHParameters
	{
		private long data;
	}

	private long data;
}
/// <summary>
/// The H...__ structs are used only through pointers, as in tagMSG.hwnd, so each handle kind gets
/// its own pointer type and an HWND__* can't be passed where an HDC__* is expected.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HBITMAP__
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HBRUSH__
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HDC__
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HFONT__
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HICON__
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HINSTANCE__
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HKEY__
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HMENU__
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HMONITOR__
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HPEN__
{
	private int data;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HWND__
{
	private int data;
}

/// <summary>
/// The COM interface structs reserve 8 bytes each and are reached by pointer.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ICLRRuntimeHost
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ICorRuntimeHost
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IUnknown
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct MONITOR_INFO
{
	private long data;
}
/// <summary>
/// The outer 8-byte struct and the nested explicit ValueUnion each declare one int, the union's at
/// offset 0; the three float component types are separate 8-byte structs.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct PackedValue
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	internal struct ValueUnion
	{
		[FieldOffset(0)]
		private int data;

		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct FloatComponentX
		{
			private float value;
		}

		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct FloatComponentY
		{
			private float value;
		}

		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct FloatComponentZ
		{
			private float value;
		}
	}

	private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _CUSTOM_SYSTEM_EVENT_TRIGGER_CONFIG
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _Collvec
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct _Ctypevec
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 44)]
[UnsafeValueType]
internal struct _Cvtvec
{
	private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
internal struct _DEVICE_DATA_SET_RANGE
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 28)]
[UnsafeValueType]
internal struct _DEVICE_DSM_DEFINITION
{
	private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 28)]
[UnsafeValueType]
internal struct _DEVICE_MANAGE_DATA_SET_ATTRIBUTES
{
	private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 36)]
[UnsafeValueType]
internal struct _DEVICE_MANAGE_DATA_SET_ATTRIBUTES_OUTPUT
{
	private int data;
}
/// <summary>
/// Reserves 840 bytes for the device record, with buffer-overrun checking through UnsafeValueType.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 840)]
[UnsafeValueType]
internal struct _DISPLAY_DEVICEW
{
	private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct gcroot
{
	private long data;
}
/// <summary>
/// Its single member, uninitialized, is 0.
/// </summary>
internal enum __scrt_native_startup_state
{
	uninitialized
}
/// <summary>
/// right and bottom are edges, so width is right minus left: left 10 and right 110 give a width of
/// 100.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct tagRECT
{
	public int left;
	public int top;
	public int right;
	public int bottom;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct tagPOINT
{
	public int x;
	public int y;
}
/// <summary>
/// Offsets on a 64-bit layout: hwnd 0, message 8, four bytes of padding so wParam lands on 16,
/// lParam 24, time 32, pt 36, lPrivate 44, for a total of 48.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct tagMSG
{
	public unsafe HWND__* hwnd;
	public uint message;
	public ulong wParam;
	public long lParam;
	public uint time;
	public tagPOINT pt;
	public uint lPrivate;
}
/// <summary>
/// Offsets: hdc 0, fErase 8, rcPaint 12 to 28, fRestore 28, fIncUpdate 32, rgbReserved 36 to 68,
/// then padding to 72 for 8-byte alignment.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 72)]
internal struct tagPAINTSTRUCT
{
	public unsafe HDC__* hdc;
	public int fErase;
	public tagRECT rcPaint;
	public int fRestore;
	public int fIncUpdate;
	public unsafe fixed byte rgbReserved[32];
}
/// <summary>
/// The fields pack to exactly 80 bytes: two uints, the callback at 8, two ints at 16 and 20, then
/// seven 8-byte pointers from 24 to 80. Win32 expects cbSize to hold that 80.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 80)]
internal struct tagWNDCLASSEXW
{
	public uint cbSize;
	public uint style;
	/// <summary>
	/// An unmanaged callback taking a window handle, message, wParam and lParam and returning a
	/// long; its parameter types match the corresponding fields of tagMSG.
	/// </summary>
	public unsafe delegate* unmanaged<HWND__*, uint, ulong, long, long> lpfnWndProc;
	public int cbClsExtra;
	public int cbWndExtra;
	public unsafe HINSTANCE__* hInstance;
	public unsafe HICON__* hIcon;
	public unsafe HICON__* hCursor;
	public unsafe HBRUSH__* hbrBackground;
	public unsafe char* lpszMenuName;
	public unsafe char* lpszClassName;
	public unsafe HICON__* hIconSm;
}
/// <summary>
/// x and y sit at offsets 0 and 4, and the four 16-bit color channels at 8, 10, 12 and 14, for 16
/// bytes.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _TRIVERTEX
{
	public int x;
	public int y;
	public ushort Red;
	public ushort Green;
	public ushort Blue;
	public ushort Alpha;
}
/// <summary>
/// Forty bytes: a 4-byte size field, two 16-byte rectangles and 4 bytes of flags.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct tagMONITORINFO
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct _SECURITY_ATTRIBUTES
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct _OVERLAPPED
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _FILETIME
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _SYSTEMTIME
{
	private long data;
}
/// <summary>
/// Reserves the 220 bytes of the wide-character device mode record.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 220)]
internal struct _devicemodeW
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _EXCEPTION_POINTERS
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _s__ThrowInfo
{
	private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct __std_exception_data
{
	private long data;
}
/// <summary>
/// Four bytes, one int wide.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DISPLAYCONFIG_TOPOLOGY_ID
{
	private int data;
}
