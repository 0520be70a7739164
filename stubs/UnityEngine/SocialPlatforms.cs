// Stand-in for the engine's UnityEngine.SocialPlatforms namespace: the scripts import it and use
// none of its types, so it holds one placeholder.
namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { }
}
