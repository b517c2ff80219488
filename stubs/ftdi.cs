// Stand-in for FTDI's D2XX driver DLL (ftd2xx): only FT_Close, which the GU wizard's FTDI_OPS
// calls. There is no FTDI chip here: a handle is any non-null pointer the caller holds.
public static unsafe partial class Module1
{
    public const uint FT_OK = 0;
    public const uint FT_INVALID_HANDLE = 1;

    public static uint FT_Close(void* ft_handle)
    {
        return ft_handle == null ? FT_INVALID_HANDLE : FT_OK;
    }
}
