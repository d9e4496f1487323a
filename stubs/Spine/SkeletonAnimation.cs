// Stand-in for the Spine runtime (not Spine's code): a SkeletonAnimation component whose skeleton
// carries the colour alpha A, as far as the game's code uses it.
namespace Spine
{
    public class Skeleton
    {
        public float A = 1;
    }
}

public class SkeletonAnimation : UnityEngine.MonoBehaviour
{
    public Spine.Skeleton skeleton = new Spine.Skeleton();
}
