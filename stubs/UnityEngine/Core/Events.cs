// Stand-in for Unity's UnityAction delegates (no Unity on these machines).
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
