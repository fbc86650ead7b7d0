// Plain stand-in of the Unity engine's UI and events: the widgets hold their state; there is no
// renderer, so nothing is drawn or laid out.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() => System.Array.ForEach(calls.ToArray(), c => c());
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void Invoke(T0 arg0) => System.Array.ForEach(calls.ToArray(), c => c(arg0));
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Behaviour
	{
		bool on;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		// onValueChanged fires when the value changes.
		public bool isOn
		{
			get => on;
			set
			{
				if (on != value)
				{
					on = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class Scrollbar : Behaviour
	{
		public float value;
	}

	public class GridLayoutGroup : Behaviour
	{
		// Nothing to lay out without a renderer.
		public void SetLayoutHorizontal() { }
	}
}
