// Stand-in for the ad SDK's namespace, which LevelPanel imports and does not otherwise use.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
