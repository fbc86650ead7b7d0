// Small working replacement of the DOTween library (DG.Tweening), with the tweens that CardControl
// starts: each moves its value every frame by the frame's time, calls back once when its time is
// up, and stops when its target is destroyed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tween
	{
		internal UnityEngine.Object target;
		internal float duration, elapsed;
		internal Action<float> apply;
		internal TweenCallback onComplete;

		public Tween OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = target.rotation.eulerAngles;
			return DOTween.Add(target, duration, t => target.rotation = Quaternion.Euler(new Vector3(
				from.x + (endValue.x - from.x) * t, from.y + (endValue.y - from.y) * t, from.z + (endValue.z - from.z) * t)));
		}

		public static Tween DOFade(this Image target, float endValue, float duration)
		{
			float from = target.color.a;
			return DOTween.Add(target, duration, t => target.color.a = from + (endValue - from) * t);
		}
	}

	// The tweens run from a hidden object kept across scenes.
	public class DOTween : MonoBehaviour
	{
		static DOTween runner;
		readonly List<Tween> tweens = new List<Tween>();

		internal static Tween Add(UnityEngine.Object target, float duration, Action<float> apply)
		{
			if (!runner)
			{
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTween>();
			}
			Tween tween = new Tween { target = target, duration = duration, apply = apply };
			runner.tweens.Add(tween);
			return tween;
		}

		void Update()
		{
			foreach (Tween tween in tweens.ToList())
			{
				if (!tween.target)
				{
					tweens.Remove(tween);
					continue;
				}
				tween.elapsed += Time.deltaTime;
				tween.apply(Math.Min(1, tween.elapsed / tween.duration));
				if (tween.elapsed >= tween.duration)
				{
					tweens.Remove(tween);
					tween.onComplete?.Invoke();
				}
			}
		}
	}
}
