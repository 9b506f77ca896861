// Stand-in for the Unity engine (no engine on this machine): Animator, AudioSource, Canvas, Camera.
// Device and renderer stand-ins holding state only. No clips exist: an Animator's state clock
// (normalizedTime) grows by 1 a second of scaled time * speed, and no animation event fires by
// itself; an AudioSource plays silence for its clip's length and records what was played
// (EngineLoop.PlayedClips).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string m_name;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => name == m_name || name == "Base Layer." + m_name;
    }

    public class Animator : Behaviour
    {
        string m_state = "";
        float m_time;
        public float speed { get; set; } = 1f;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_state = stateName;
            m_time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { m_name = m_state, normalizedTime = m_time };
        internal void Advance(float dt) => m_time += dt * speed;
    }

    public class AudioSource : Behaviour
    {
        bool m_playing, m_paused;
        float m_time, m_oneShotLeft;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying => isActiveAndEnabled && !m_paused && (m_playing || m_oneShotLeft > 0);

        internal override void ResetCopy() { m_playing = m_paused = false; m_time = m_oneShotLeft = 0; }

        public void Play()
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            m_playing = clip != null; m_paused = false; m_time = 0;
            if (clip != null) EngineLoop.PlayedClips.Add(clip.name);
        }
        public void PlayOneShot(AudioClip c, float volumeScale = 1f)
        {
            if (c == null || !isActiveAndEnabled) return;
            m_oneShotLeft = Mathf.Max(m_oneShotLeft, c.length);
            EngineLoop.PlayedClips.Add(c.name);
        }
        public void Pause() => m_paused = true;
        public void Stop() { m_playing = m_paused = false; m_time = 0; m_oneShotLeft = 0; }

        internal void Advance(float unscaled)
        {
            if (m_paused) return;
            m_oneShotLeft -= unscaled;
            if (!m_playing || clip == null) return;
            m_time += unscaled;
            if (m_time >= clip.length) { if (loop) m_time %= clip.length; else { m_playing = false; m_time = 0; } }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public sealed class Camera : Behaviour { }
}
