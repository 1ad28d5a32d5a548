// Stand-in for two of Unity's namespaces that scripts import without using a type from them.
namespace UnityEngine.Animations { internal static class Imported { } }
namespace UnityEngine.SocialPlatforms { internal static class Imported { } }
