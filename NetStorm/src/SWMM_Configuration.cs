/*
 * Two enums whose members each equal the number in their name.
 */
namespace NetStorm {
    using System.Windows.Forms;

    // SWMM Classes
    public enum SNKeyLength { SN16 = 16, SN20 = 20, SN24 = 24, SN28 = 28, SN32 = 32 }
    public enum SNKeyNumLength { SN4 = 4, SN8 = 8, SN12 = 12 }
}
