// Stand-in for the Reach UI asset (namespace Michsky.UI.Reach): src only imports the namespace,
// so it holds one internal placeholder type.
namespace Michsky.UI.Reach
{
    internal static class ReachUIPlaceholder
    {
    }
}
