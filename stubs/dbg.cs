// Stand-in for the vendor's debug DLL (DBG DLL): a debug session is opened with dbg_open and
// closed with dbg_close. With debug on and a file named, the session writes its log there.
using System;
using System.IO;
using System.Runtime.InteropServices;

public static unsafe partial class Module1
{
    public const int DBG_SUCCESS = 0;
    public const int DBG_ERROR = 1;

    class __dbg_session
    {
        public StreamWriter log;
    }

    public static void* dbg_open(byte dbg_en, sbyte* dbg_file)
    {
        __dbg_session session = new __dbg_session();
        string file = dbg_file == null ? string.Empty : new string(dbg_file);
        if (dbg_en != 0 && file.Length != 0)
        {
            session.log = new StreamWriter(file, true) { AutoFlush = true };
            session.log.WriteLine(DateTime.Now.ToString("s") + " debug session opened");
        }
        return GCHandle.ToIntPtr(GCHandle.Alloc(session)).ToPointer();
    }

    public static int dbg_close(void* session_t)
    {
        if (session_t == null)
            return DBG_ERROR;
        GCHandle h = GCHandle.FromIntPtr(new IntPtr(session_t));
        __dbg_session session = h.Target as __dbg_session;
        if (session == null)
            return DBG_ERROR;
        if (session.log != null)
        {
            session.log.WriteLine(DateTime.Now.ToString("s") + " debug session closed");
            session.log.Dispose();
        }
        h.Free();
        return DBG_SUCCESS;
    }
}
