// Stand-in for the Win32 event functions that the U and P DLL wrappers call (kernel32's
// CreateEventW, SetEvent, WaitForSingleObject, CloseHandle), with Win32's results: an event handle
// (null on failure), non-zero for success, WAIT_OBJECT_0, WAIT_TIMEOUT or WAIT_FAILED. As in Win32,
// setting an auto-reset event that threads wait on releases the first of them, so a wait that
// starts later cannot take that signal, and a closed handle's number is not given out again.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

public static unsafe partial class Module1
{
    public const uint WAIT_OBJECT_0 = 0;
    public const uint WAIT_TIMEOUT = 0x102;
    public const uint WAIT_FAILED = 0xFFFFFFFF;
    public const uint INFINITE = 0xFFFFFFFF;

    class __win32_event
    {
        public bool manual_reset;
        public bool signaled;
        public Queue<bool[]> waiters = new Queue<bool[]>();
    }

    static readonly Dictionary<long, __win32_event> win32_events = new Dictionary<long, __win32_event>();
    static long win32_last_handle;

    static __win32_event win32_event(void* handle)
    {
        __win32_event e;
        lock (win32_events)
            return win32_events.TryGetValue((long)handle, out e) ? e : null;
    }

    public static void* CreateEventW(void* event_attributes, int manual_reset, int initial_state, char* name)
    {
        lock (win32_events)
        {
            win32_events[++win32_last_handle] = new __win32_event { manual_reset = manual_reset != 0, signaled = initial_state != 0 };
            return (void*)win32_last_handle;
        }
    }

    public static int SetEvent(void* handle)
    {
        __win32_event e = win32_event(handle);
        if (e == null)
            return 0;
        lock (e)
        {
            while (e.waiters.Count > 0 && !e.signaled)
            {
                e.waiters.Dequeue()[0] = true;
                if (!e.manual_reset)
                {
                    Monitor.PulseAll(e);
                    return 1;
                }
            }
            e.signaled = true;
            Monitor.PulseAll(e);
        }
        return 1;
    }

    public static uint WaitForSingleObject(void* handle, uint milliseconds)
    {
        __win32_event e = win32_event(handle);
        if (e == null)
            return WAIT_FAILED;
        DateTime deadline = milliseconds == INFINITE ? DateTime.MaxValue : DateTime.Now.AddMilliseconds(milliseconds);
        lock (e)
        {
            if (e.signaled)
            {
                e.signaled = e.manual_reset;
                return WAIT_OBJECT_0;
            }
            bool[] released = new bool[1];
            e.waiters.Enqueue(released);
            while (!released[0])
            {
                TimeSpan left = deadline - DateTime.Now;
                if (left <= TimeSpan.Zero)
                {
                    e.waiters = new Queue<bool[]>(e.waiters.ToArray().Where(w => w != released));
                    return WAIT_TIMEOUT;
                }
                Monitor.Wait(e, milliseconds == INFINITE ? Timeout.Infinite : (int)Math.Min(left.TotalMilliseconds + 1, int.MaxValue));
            }
            return WAIT_OBJECT_0;
        }
    }

    public static int CloseHandle(void* handle)
    {
        lock (win32_events)
            return win32_events.Remove((long)handle) ? 1 : 0;
    }
}
