using UnityEngine;

public class HintDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.parent.childCount >1){
			Destroy(gameObject);
		}
	}

}
