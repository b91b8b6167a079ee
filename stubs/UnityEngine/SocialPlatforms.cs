// Stand-in for the Unity engine's UnityEngine.SocialPlatforms and UnityEngine.Networking namespaces.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }

        bool authenticated { get; }

        Texture2D image { get; }
    }
}

namespace UnityEngine.Networking
{
    // The scripts name this namespace and use nothing from it.
    internal static class Unused
    {
    }
}
