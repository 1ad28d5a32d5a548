// Stand-in for Unity's LayerMask (no Unity on these machines): a mask of layer bits.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        int mask;

        public int value
        {
            get => mask;
            set => mask = value;
        }

        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int i) => new LayerMask { mask = i };
    }
}
