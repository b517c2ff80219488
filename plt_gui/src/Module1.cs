using System;

/// <summary>
/// The tool's own global functions; the vendor DLLs' functions are the other parts of Module1.
/// </summary>
public static partial class Module1
{
    /// <summary>Copies the string into the native char buffer, ending it with NUL.</summary>
    public static unsafe void string_to_char(string str_t, sbyte* char_t)
    {
        foreach (char c in str_t)
            *char_t++ = (sbyte)c;
        *char_t = 0;
    }

    public static void exit(int code)
    {
        Environment.Exit(code);
    }
}
