// Stand-in for the TouchKit plug-in, written from its callers: swipe recognizers fed by Input's
// first touch. A touch that ends after a long enough move fires each recognizer whose direction
// takes the move's main axis and sign.
using System;
using System.Collections.Generic;
using UnityEngine;

[Flags]
public enum TKSwipeDirection
{
	Left = 1,
	Right = 2,
	Up = 4,
	Down = 8,
	Horizontal = Left | Right,
	Vertical = Up | Down
}

public class TKSwipeRecognizer
{
	public event Action<TKSwipeRecognizer> gestureRecognizedEvent;
	public TKSwipeDirection completedSwipeDirection;
	// The shortest move, in screen points, that counts as a swipe.
	public float minimumDistance = 50;
	TKSwipeDirection allowed;

	public TKSwipeRecognizer(TKSwipeDirection direction) { allowed = direction; }

	internal void Recognize(Vector2 move)
	{
		if (move.magnitude < minimumDistance) return;
		TKSwipeDirection d = Mathf.Abs(move.x) >= Mathf.Abs(move.y)
			? (move.x < 0 ? TKSwipeDirection.Left : TKSwipeDirection.Right)
			: (move.y < 0 ? TKSwipeDirection.Down : TKSwipeDirection.Up);
		if ((allowed & d) == 0 || gestureRecognizedEvent == null) return;
		completedSwipeDirection = d;
		gestureRecognizedEvent(this);
	}
}

public class TouchKit : MonoBehaviour
{
	static TouchKit instance;
	List<TKSwipeRecognizer> recognizers = new List<TKSwipeRecognizer>();
	Vector2 began;

	public static void addGestureRecognizer(TKSwipeRecognizer recognizer)
	{
		if (!instance) instance = new GameObject("TouchKit").AddComponent<TouchKit>();
		instance.recognizers.Add(recognizer);
	}

	void Update()
	{
		if (Input.touchCount == 0) return;
		Touch t = Input.GetTouch(0);
		if (t.phase == TouchPhase.Began) began = t.position;
		else if (t.phase == TouchPhase.Ended)
			foreach (TKSwipeRecognizer r in recognizers.ToArray()) r.Recognize(t.position - began);
	}
}
