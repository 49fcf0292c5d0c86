/*
 * Asset load states; NotReady is the only one defined.
 */
namespace Engine
{
    //资源加载状态
    public enum AssetStatus
    {
        NotReady,
    }
}
