/*
 * Moves a shooter sprite toward a target each frame by lerping its local position. Once its x
 * reaches the target ball's PositionWherePlayerShotsTheBall, it switches to AfterShotTarget, shows
 * the side sprite and slows from 0.1 to 0.01 of the remaining gap per frame. When its y falls to
 * WhereThePlayerShouldEnterPool it moves under PlayerPool. Update needs CurrentTarget, which only
 * reset and ChangeTarget assign.
 */
using UnityEngine;

public class ShoterScript : MonoBehaviour {
	
	public Sprite Sideway;
	public Sprite FrontWay;
	public GameObject Target;
	public GameObject AfterShotTarget;
	public GameObject Graphic;
	
	GameObject CurrentTarget;	
	
	float Lerping=0.1f;
	
	public float WhereThePlayerShouldEnterPool = -7;

	// Use this for initialization
	void Start () {
		// Gives every shooter the same fixed name.
		name = "Player(Clone)";
		AfterShotTarget = GameObject.Find("AfterShotingTarget");
		
		transform.parent = TinyGoalieManager.Instance.GamePanel.transform;
		
		Graphic.GetComponent<SpriteRenderer>().sprite = FrontWay;
	}
	
	public void reset ()
	{
		
		Graphic.GetComponent<SpriteRenderer>().sprite = FrontWay;
		CurrentTarget = Target;
		transform.parent = TinyGoalieManager.Instance.GamePanel.transform;
		Lerping = 0.1f;
	}
	
	public void ChangeTarget ()
	{
		if (CurrentTarget != AfterShotTarget)
			CurrentTarget = AfterShotTarget;
	}
	
	
	// Update is called once per frame
	void Update () {
		// Moving a fixed fraction of the remaining gap each frame eases in near the target. The
		// motion depends on frame rate.
		transform.localPosition = Vector3.Lerp(transform.localPosition, CurrentTarget.transform.localPosition, Lerping);
		
		// The parent check stops SetParent from repeating every frame once the shooter is pooled.
		if (transform.localPosition.y <= WhereThePlayerShouldEnterPool && transform.parent != TinyGoalieManager.Instance.PlayerPool.transform)
		{
			transform.SetParent(TinyGoalieManager.Instance.PlayerPool.transform);
		}
		
		if (transform.localPosition.x <= Target.GetComponent<BallScript>().PositionWherePlayerShotsTheBall)
		{
			ChangeTarget ();
			
			if  (Graphic.GetComponent<SpriteRenderer>().sprite != Sideway)
				Graphic.GetComponent<SpriteRenderer>().sprite = Sideway;
			
			Lerping = 0.01f;
		}
	}
}
