// Stand-in for DOTween (namespace DG.Tweening): the game's scripts only import the namespace and
// call nothing in it, so one type is enough for the namespace to exist.
namespace DG.Tweening
{
	public static class DOTween
	{
	}
}
