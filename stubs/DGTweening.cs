// Stand-in for the DG.Tweening tween library: the scripts import it and use nothing from it, so
// the namespace stands empty.
namespace DG.Tweening
{
}
