/*
 * Embedded COM interop types for the Scripting library, declaring what Program's OpenTextFile call
 * needs: the IFileSystem3 method and the IOMode and Tristate enums it takes.
 */
namespace Scripting
{
    [System.Runtime.InteropServices.Guid("2A0B9D10-4B87-11D3-A97A-00104B365C9F")]
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface IFileSystem3 : IFileSystem
    {
        
        /// <summary>
        /// The call is dispatched by DispId 1100. The defaults open for reading and do not create
        /// the file; Program overrides Create with true and Format with TristateUseDefault.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1100)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        TextStream OpenTextFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [System.Runtime.InteropServices.In()] Scripting.IOMode IOMode = Scripting.IOMode.ForReading, [System.Runtime.InteropServices.In()] bool Create = false, [System.Runtime.InteropServices.In()] Scripting.Tristate Format = Scripting.Tristate.TristateFalse);
    }

    [System.Runtime.InteropServices.TypeIdentifier("420b2830-e718-11cf-893d-00a0c9054228", "Scripting.IOMode")]    
    public enum IOMode
    {
        ForReading = 1,
        ForWriting = 2,
        ForAppending = 8,
    }

    [System.Runtime.InteropServices.TypeIdentifier("420b2830-e718-11cf-893d-00a0c9054228", "Scripting.Tristate")]    
    public enum Tristate
    {
        TristateTrue = -1,
        TristateFalse = 0,
        TristateUseDefault = -2,
        /// <summary>
        /// TristateMixed has the same value, -2, as TristateUseDefault, so the two compare equal
        /// and cannot be told apart once passed.
        /// </summary>
        TristateMixed = -2,
    }
}
