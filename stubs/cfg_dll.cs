// Stand-in for the vendor's configuration DLL (cfg_*), with its header types.
using System;

public unsafe struct __cfg_params
{
    public byte dbg_en;
    public fixed sbyte dbg_file[260];
}
