/// <summary>
/// Win32 message and menu-flag constants, kept at their native uint values.
/// </summary>
public enum WM : uint
{
    SYSCOMMAND = 0x0112
}

public enum MF : uint
{
    SEPARATOR = 0x00000800,
    STRING = 0x00000000
}
