// Stand-in for TextMesh Pro (namespace TMPro): src only imports the namespace, so it holds one
// internal placeholder type.
namespace TMPro
{
    internal static class TMProPlaceholder
    {
    }
}
