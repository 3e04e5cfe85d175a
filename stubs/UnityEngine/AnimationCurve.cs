// Stand-in for the Unity engine types AnimationCurve and Keyframe.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Keyframe {
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
		public int tangentMode;

		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
			tangentMode = 0;
		}
	}

	public class AnimationCurve {
		List<Keyframe> m_Keys = new List<Keyframe>();

		public WrapMode preWrapMode = WrapMode.ClampForever;
		public WrapMode postWrapMode = WrapMode.ClampForever;

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		public AnimationCurve() {
		}

		/// <summary>
		/// Keys can only be written here and never read back, unlike Unity, where the keys property
		/// can also be read. The array given is copied and sorted by time, and a null array gives
		/// an empty curve.
		/// </summary>
		public Keyframe[] keys {
			set {
				m_Keys = new List<Keyframe>(value ?? new Keyframe[0]);
				m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
			}
		}

		// Returns the new key's index, or -1 when a key already sits at that time.
		public int AddKey(Keyframe key) {
			int i = 0;
			while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
			if (i < m_Keys.Count && m_Keys[i].time == key.time) return -1;
			m_Keys.Insert(i, key);
			return i;
		}

		public float Evaluate(float time) {
			int n = m_Keys.Count;
			if (n == 0) return 0f;
			float start = m_Keys[0].time, end = m_Keys[n - 1].time, span = end - start;
			if (time < start) time = Wrap(time, start, span, preWrapMode);
			else if (time > end) time = Wrap(time, start, span, postWrapMode);
			if (time <= start) return m_Keys[0].value;
			if (time >= end) return m_Keys[n - 1].value;
			int i = 1;
			while (m_Keys[i].time < time) i++;
			Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			// An infinite tangent makes a step.
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
				+ (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
		}

		static float Wrap(float time, float start, float span, WrapMode mode) {
			if (span <= 0f) return time;
			if (mode == WrapMode.Loop) return start + Mathf.Repeat(time - start, span);
			if (mode == WrapMode.PingPong) return start + Mathf.PingPong(time - start, span);
			return time;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, slope, slope), new Keyframe(timeEnd, valueEnd, slope, slope));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}
	}
}
