/*
 * On a drag, reads the current swipe direction and, unless the dragged object's first child is
 * tagged "hint", moves that child's NewBlock in that direction.
 */
using UnityEngine;

public class Swiped : MonoBehaviour {

	SwipeControls swpc;
	string dir;
	bool draged;
	// Use this for initialization
	void Start () {
		swpc = GetComponent<SwipeControls> ();
	}
	public void Draged(GameObject obj){
		dir = swpc.getSwipeDirection ().ToString ();
		if(dir != "Null" ){
			if(obj.transform.GetChild(0).tag != "hint"){
			draged = true;
			obj.transform.GetChild(0).GetComponent<NewBlock>().move(dir, "Y");
			}
		}
		
	}
	public void dropimage(){
		draged = false;
	}

}
