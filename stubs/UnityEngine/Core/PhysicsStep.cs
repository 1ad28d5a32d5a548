// Stand-in for Unity's physics step hook (no Unity on these machines); the simulation is in Physics/.
namespace UnityEngine
{
    public static partial class Physics
    {
        internal static void Step() { Simulate(); }
        static partial void Simulate();
    }
}
