/// <summary>
/// Declares two uint-backed enums holding fixed hexadecimal constants under these names.
/// </summary>
public enum MF : uint { STRING=0x00000000, SEPARATOR=0x00000800};
public enum WM : uint { SYSCOMMAND= 0x0112 };
