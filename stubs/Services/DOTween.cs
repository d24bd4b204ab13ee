// Stand-in for DOTween's namespace (DG.Tweening): src names it in `using` directives only, so an
// empty namespace is all it needs; this placeholder type makes the namespace exist.
namespace DG.Tweening
{
    internal static class Namespace { }
}
