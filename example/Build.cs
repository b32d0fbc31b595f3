// The host's scene-building helpers: objects, UI pieces and placeholder art, made in code.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Build
{
	public static GameObject Obj(string name, GameObject parent, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		// Passing false keeps the new object's local position, rotation and scale as created
		// rather than adjusting them to hold its world placement under the parent. A null parent
		// leaves the object as a scene root.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static GameObject UI(string name, GameObject parent, params Type[] types)
	{
		// RectTransform goes first in the list so UI pieces get it in place of a plain Transform.
		// For example, UI(name, p, typeof(Text)) creates the object with RectTransform and Text.
		Type[] all = new Type[types.Length + 1];
		all[0] = typeof(RectTransform);
		types.CopyTo(all, 1);
		return Obj(name, parent, all);
	}

	public static Text Label(string name, GameObject parent, string text = "")
	{
		Text t = UI(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Img(string name, GameObject parent, Sprite sprite = null)
	{
		Image i = UI(name, parent, typeof(Image)).GetComponent<Image>();
		i.sprite = sprite;
		return i;
	}

	public static Button Btn(string name, GameObject parent, UnityAction onClick)
	{
		Button b = UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	public static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static Sprite Art(string name) { return new Sprite(name); }

	public static Sprite[] Arts(string name, int count)
	{
		Sprite[] all = new Sprite[count];
		// Names are numbered from 1: Arts("ball", 3) gives ball1, ball2 and ball3. A count of zero
		// gives an empty array.
		for (int i = 0; i < count; i++) all[i] = new Sprite(name + (i + 1));
		return all;
	}
}
