// Stand-in for Unity's UI package (UnityEngine.UI) and UnityEngine.Events: texts, images, buttons
// and the grid layout hold their values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
			{
				try { call(); }
				catch (Exception e) { Engine.LogException(e); }
			}
		}
	}
}

namespace UnityEngine
{
	/// <summary>
	/// An unset alignment is MiddleLeft here, while Unity's Text defaults to UpperLeft, a value
	/// this enum lacks.
	/// </summary>
	public enum TextAnchor { MiddleLeft, MiddleCenter, LowerLeft }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Material material;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class LayoutGroup : Behaviour { }

	public class GridLayoutGroup : LayoutGroup
	{
		/// <summary>
		/// A new grid starts as FixedColumnCount here, while Unity's default Constraint is
		/// Flexible.
		/// </summary>
		public enum Constraint { FixedColumnCount }
		public Constraint constraint;
		public int constraintCount = 2;
	}
}
