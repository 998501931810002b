// Stand-in for DOTween (DG.Tweening): the scripts only import the namespace.
namespace DG.Tweening
{
    internal static class Unused { }
}
