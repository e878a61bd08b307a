/*
 * Turns a mouse press and release into a tap on a tagged button and forwards it to db. state makes
 * a release count only after a press was seen here.
 */
using UnityEngine;

public class userinput : MonoBehaviour {
	public Database db;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable (){

	}

	public Vector3 startpos,endpos;
	int state;
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && state == 0){
			startpos=Input.mousePosition;
			state=1;
		}
		if(Input.GetMouseButtonUp(0) && state == 1){
			endpos=Input.mousePosition;
			
			state=0;
			RaycastHit hit;

			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// A horizontal drift of 50 pixels or more counts as a swipe, not a tap.
			if(Physics.Raycast(ray,out hit) && Mathf.Abs(startpos.x-endpos.x) < 50f){

                if (hit.transform.tag == "packagebtn") {
                    // int.Parse throws if the button's name is not an integer.
                    db.selectpackage(int.Parse(hit.transform.name));
                }
                if(hit.transform.tag=="levelbtn"){
					db.selectlevel(hit.transform.gameObject);
				}
			}
		}
	
	}


}
