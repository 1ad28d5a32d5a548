// Stand-in for Unity's Animator and legacy Animation (no Unity on these machines): no controller, clips or
// events; they keep the parameters, states, layer weights and IK goals they are given.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public struct AnimatorClipInfo { }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }
        public float normalizedTime { get; }
        public bool IsName(string name) { return state != null && state == name; }
    }

    public class Animator : Behaviour
    {
        class Played
        {
            public string state;
            public float start;
            public int order;
        }

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        Dictionary<int, Played> played = new Dictionary<int, Played>();
        Dictionary<int, float> weights = new Dictionary<int, float>();
        readonly Vector3[] ikPosition = new Vector3[4];
        readonly Quaternion[] ikRotation = new Quaternion[4];
        readonly float[] ikPositionWeight = new float[4], ikRotationWeight = new float[4];
        float clock;
        int plays;

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }

        internal override void OnCloned()
        {
            parameters = new Dictionary<string, object>(parameters);
            played = new Dictionary<int, Played>(played);
            weights = new Dictionary<int, float>(weights);
        }

        // The animation clock runs while the Animator does; scripts on its object get OnAnimatorIK for
        // the base layer each frame.
        internal override void OnEngineUpdate()
        {
            clock += Time.deltaTime * speed;
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                if (mb.started && mb.isActiveAndEnabled) Engine.Call(mb, "OnAnimatorIK", 0);
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        // No transitions consume it, so a trigger stays set (GetBool reads it, as in Unity).
        public void SetTrigger(string name) { parameters[name] = true; }

        public void SetLayerWeight(int layerIndex, float weight) { weights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { return weights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1f : 0f; }

        // The controller's layers are unknown: a state played with layer -1 counts for every layer that has
        // not had a later state played on it by index. Playing the state already current does not restart
        // it unless a normalizedTime is given. A state's length is taken as a nominal 1 s.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            bool restart = !float.IsNegativeInfinity(normalizedTime);
            if (!restart && played.TryGetValue(layer, out Played p) && p.state == stateName) return;
            played[layer] = new Played { state = stateName, start = clock - (restart ? normalizedTime : 0f), order = ++plays };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            played.TryGetValue(layerIndex, out Played own);
            played.TryGetValue(-1, out Played any);
            Played p = own == null || any != null && any.order > own.order ? any : own;
            return new AnimatorStateInfo(p?.state, clock - (p == null ? 0f : p.start));
        }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPosition[(int)goal] = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotation[(int)goal] = goalRotation; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeight[(int)goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeight[(int)goal] = value; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return ikPosition[(int)goal]; }
        public Quaternion GetIKRotation(AvatarIKGoal goal) { return ikRotation[(int)goal]; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return ikPositionWeight[(int)goal]; }
        public float GetIKRotationWeight(AvatarIKGoal goal) { return ikRotationWeight[(int)goal]; }
    }

    public class Animation : Behaviour
    {
        bool playing;

        public bool isPlaying { get { return playing && isActiveAndEnabled; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }
}
