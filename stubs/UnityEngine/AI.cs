// Stands in for UnityEngine.AI: NavMeshPath (a type only; there is no navigation here).
namespace UnityEngine.AI
{
    public sealed class NavMeshPath
    {
    }
}
