// Stand-in for Unity's Animator (the engine is not on this machine). The scene gives what a controller
// asset would: the entry state, each state's clip length and the float parameter that multiplies the speed.
// Each frame the normalized time moves by deltaTime × speed × that parameter ÷ the clip length; a state that
// runs past its end, or back before its start, returns to the entry state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string entryState = "Idle";
        public string speedMultiplier;
        public readonly Dictionary<string, float> clipSeconds = new Dictionary<string, float>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state;
        float normalizedTime;

        public float speed { get; set; } = 1;

        public void Play(string stateName)
        {
            state = stateName;
            normalizedTime = 0;
        }

        public void SetTrigger(string name) => Play(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetBool(string name, bool value) => bools[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state ?? entryState, normalizedTime);

        internal void Advance(float deltaTime)
        {
            string current = state ?? entryState;
            float multiplier = speedMultiplier != null && floats.TryGetValue(speedMultiplier, out var m) ? m : 1;
            normalizedTime += deltaTime * speed * multiplier / (clipSeconds.TryGetValue(current, out var seconds) ? seconds : 1);
            if (normalizedTime > 1 || normalizedTime < 0)
                Play(entryState);
        }
    }
}
