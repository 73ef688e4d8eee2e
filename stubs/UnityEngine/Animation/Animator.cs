// Engine stand-in: Animator and its state info; the state machine comes with the animation issues.
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        public void Play(string stateName) { throw new NotImplementedException(); }

        public void Play(int stateNameHash) { throw new NotImplementedException(); }

        public void CrossFade(string stateName, float transitionDuration) { throw new NotImplementedException(); }

        public void SetTrigger(string name) { throw new NotImplementedException(); }

        public bool IsInTransition(int layerIndex) { throw new NotImplementedException(); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { throw new NotImplementedException(); }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { throw new NotImplementedException(); }
    }

    /// <summary>What the Animator reports about a state of one layer.</summary>
    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_Length;
        internal float m_NormalizedTime;

        public float length { get { return m_Length; } }

        public float normalizedTime { get { return m_NormalizedTime; } }

        public bool IsName(string name) { return m_Name != null && m_Name == name; }
    }
}
