/*
 * Declares the managed view of a native dual COM object. The runtime calls its methods through
 * vtable slots in declaration order, so reordering or inserting members would call the wrong
 * native function. Each parameter crosses the boundary through a custom marshaler. These convert
 * between native forms such as BSTR and SAFEARRAY and managed strings, arrays, XElement and the
 * Engine and Document wrappers.
 */
using System.Xml.Linq;
using System.Runtime.InteropServices;
using Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("79A74CA5-1087-4FE1-A0E7-8279D9B73505")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IOCRJobItem
{
    void SetXML([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.XElementMarshaler")] XElement XMLNode);
    /// <summary>
    /// Four out values come back from one call. HRESULTs is a one-dimensional int array and Errors
    /// a two-dimensional string array, both unpacked from SAFEARRAYs by NativeSafeArrayMarshaler.
    /// </summary>
    void GetResult(
        out int Error,
        [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers.NativeSafeArrayMarshaler, Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]
        out int[] HRESULTs,
        [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers.NativeSafeArrayMarshaler, Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]
        out string[,] Errors,
        [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers.NativeBstrMarshaler, Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]
        out string ResponseFile
    );
    Document Document { [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.DocumentMarshaler, Galtarix.OmniPageCSDK.IproPlus.Marshaler, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] get; }
    void Run([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.EngineMarshaler, Galtarix.OmniPageCSDK.IproPlus.Marshaler, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] Engine Engine, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.DocumentMarshaler, Galtarix.OmniPageCSDK.IproPlus.Marshaler, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] Document Document);
    /// <summary>
    /// KickIdle crosses as a VARIANT_BOOL, so true becomes -1 and false becomes 0 on the native
    /// side.
    /// </summary>
    void Ping([In, MarshalAs(UnmanagedType.VariantBool)] bool KickIdle, [In] int TimeOutMilSec);
    void CleanUp();
}
