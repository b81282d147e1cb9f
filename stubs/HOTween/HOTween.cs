// Stand-in for HOTween (Holoville.HOTween): a small tweener of named int, float and Vector3 fields
// and properties, advanced each frame by a hidden MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseOutBack }

	public class TweenParms
	{
		internal List<(string name, object end)> props = new List<(string, object)>();
		internal EaseType easeType = EaseType.Linear;
		internal Action onUpdate;

		public TweenParms Prop(string name, object endValue)
		{
			props.Add((name, endValue));
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			this.easeType = easeType;
			return this;
		}

		public TweenParms OnUpdate(Action onUpdate)
		{
			this.onUpdate = onUpdate;
			return this;
		}
	}

	public static class HOTween
	{
		class Runner : MonoBehaviour { }

		static Runner runner;

		/// <summary>
		/// Moves each property of parms from its value now to its end value over duration seconds of
		/// game time, calling OnUpdate after each step, and ends on the end value.
		/// </summary>
		public static void To(object target, float duration, TweenParms parms)
		{
			if (runner == null || runner.destroyed) runner = new GameObject("HOTween").AddComponent<Runner>();
			runner.StartCoroutine(Run(target, duration, parms));
		}

		static IEnumerator Run(object target, float duration, TweenParms parms)
		{
			var members = new List<(Func<object> get, Action<object> set, object end)>();
			foreach (var (name, end) in parms.props)
			{
				Type type = target.GetType();
				FieldInfo field = type.GetField(name);
				PropertyInfo property = type.GetProperty(name);
				if (field != null) members.Add((() => field.GetValue(target), v => field.SetValue(target, v), end));
				else members.Add((() => property.GetValue(target), v => property.SetValue(target, v), end));
			}
			object[] starts = members.ConvertAll(m => m.get()).ToArray();
			float startTime = Time.time;
			float t;
			do
			{
				yield return null;
				if (target is UnityEngine.Object o && o.destroyed) yield break;
				t = duration <= 0 ? 1 : Math.Min(1f, (Time.time - startTime) / duration);
				float e = Eased(parms.easeType, t);
				for (int i = 0; i < members.Count; i++) members[i].set(Lerp(starts[i], members[i].end, e, t >= 1));
				parms.onUpdate?.Invoke();
			} while (t < 1);
		}

		static float Eased(EaseType easeType, float t)
		{
			if (easeType == EaseType.Linear) return t;
			const float s = 1.70158f;
			t -= 1;
			return t * t * ((s + 1) * t + s) + 1;
		}

		static object Lerp(object from, object to, float e, bool atEnd)
		{
			if (atEnd) return to;
			switch (from)
			{
				case int a: return (int)Math.Round(a + ((int)to - a) * e);
				case float a: return a + ((float)to - a) * e;
				default: Vector3 v = (Vector3)from; return v + ((Vector3)to - v) * e;
			}
		}
	}
}
