// Stand-in for the tween library DG.Tweening: the game's files only name its namespace, and a
// namespace needs one type to exist in a referenced assembly, so it holds one empty internal class.
namespace DG.Tweening
{
    internal static class Tweening
    {
    }
}
