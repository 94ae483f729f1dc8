// Run-time stand-in of WPF's Visibility, which 001's VFEntry carries: under Mono, which has no WPF,
// the tests load this in place of PresentationCore so the parsers and report builders run.
namespace System.Windows
{
    public enum Visibility : byte
    {
        Visible = 0,
        Hidden = 1,
        Collapsed = 2
    }
}
