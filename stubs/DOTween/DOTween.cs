// Stand-in for DOTween (the tweening plug-in): only its namespace, which RegisterDevice.cs names in a using.
// A namespace reaches another assembly only through a type in it, hence the empty internal class.
namespace DG.Tweening
{
	internal static class DOTween { }
}
