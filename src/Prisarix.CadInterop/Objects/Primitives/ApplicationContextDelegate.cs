/*
 * Callback taking an ApplicationState and marshaled with cdecl; an instance given to native code
 * must stay referenced while native code may call it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[SuppressMessage("ReSharper", "InconsistentNaming"), PublicAPI,
 UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void ApplicationContextDelegate(ApplicationState state);
