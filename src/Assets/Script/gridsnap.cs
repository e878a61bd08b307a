/*
 * Slides a panel between three horizontal positions, -1080, 0 and 1080, on left or right swipes,
 * easing it there each frame and ignoring new swipes until it is within 100 units.
 */
using UnityEngine;
using UnityEngine.UI;
public class gridsnap : MonoBehaviour {

	GridLayoutGroup grid;
	RectTransform rect;
	public SwipeControls swpc;
	string dir;

	public Vector2 targetPos;

	bool done;
	float t;
	void Start () {

		rect = GetComponent<RectTransform> ();
	}
	void OnEnable(){
		targetPos = new Vector2 (1080, 0);
	}
	public bool ismoving;
	public void Update() {
		// Easing factor based on frame time, clamped to 1; at 60 fps it is about 0.083.
		t = Time.deltaTime*5f;
		if (t > 1)
			t = 1;

		dir = swpc.getSwipeDirection().ToString();
		if (dir != "NULL" &&!ismoving) {
			if(dir =="Left")
				moveleft();
			if(dir == "Right")
				moveright();
			ismoving = true;
		}
		if (ismoving) {
				rect.localPosition = Vector2.Lerp (rect.localPosition, targetPos, t);
			if(Vector3.Distance(rect.localPosition,targetPos) < 100){
				ismoving = false;
			}
		}
   }

	public void moveleft() {
		
		// From 0, a left swipe targets -1080; at -1080 the target stays put.
		if (targetPos.x > -1080) {
			
			targetPos = new Vector2 (targetPos.x - 1080, 0);
		}
	}
	public void moveright() {
		if (targetPos.x < 1080) {
			
			targetPos = new Vector2 (targetPos.x + 1080, 0);

		}
	}

}
