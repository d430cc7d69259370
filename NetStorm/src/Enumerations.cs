/*
 * Declares two int-backed enums whose member values equal the numbers in their names.
 */
namespace NetStorm
{
    public enum SNKeyNumLength
    {
        SN4 = 4,
        SN8 = 8,
        SN12 = 12
    }

    public enum SNKeyLength
    {

        SN16 = 16,
        SN20 = 20,
        SN24 = 24,
        SN28 = 28,
        SN32 = 32

    }
}
