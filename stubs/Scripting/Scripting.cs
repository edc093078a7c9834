// Stand-in for the Windows Scripting Runtime's COM server (scrrun.dll), which has no build for
// this machine and no package. It holds only what FacitCom and HuginPOS call: FileSystemObject
// with OpenTextFile, which opens the named file for real through System.IO, and TextStream.Close.
// IOMode, Tristate and IFileSystem3 come from 001_FacitCom/src/Scripting/Interop.Scripting.cs.
using System.IO;

namespace Scripting
{
    public interface IFileSystem
    {
    }

    public class FileSystemObject : IFileSystem3
    {
        public TextStream OpenTextFile(string FileName, IOMode IOMode = IOMode.ForReading, bool Create = false, Tristate Format = Tristate.TristateFalse)
        {
            FileMode mode = Create ? FileMode.OpenOrCreate : FileMode.Open;
            FileAccess access = IOMode == IOMode.ForReading ? FileAccess.Read : FileAccess.Write;
            FileStream stream = new FileStream(FileName, mode, access);
            if (IOMode == IOMode.ForWriting)
                stream.SetLength(0);
            else if (IOMode == IOMode.ForAppending)
                stream.Seek(0, SeekOrigin.End);
            return new TextStream(stream);
        }
    }

    public class FileSystemObjectClass : FileSystemObject
    {
    }

    public class TextStream
    {
        private readonly Stream stream;

        internal TextStream(Stream stream)
        {
            this.stream = stream;
        }

        public void Close()
        {
            stream.Close();
        }
    }
}
