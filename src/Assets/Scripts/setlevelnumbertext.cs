/*
 * On Awake, numbers the child Texts consecutively from startingnumber and renames each one's
 * parent to its number.
 */
using UnityEngine;
using UnityEngine.UI;

public class setlevelnumbertext : MonoBehaviour {
	public Text[] textlist;
	public int startingnumber;
	// Use this for initialization
	void Awake () {
		textlist=gameObject.GetComponentsInChildren<Text>();
		foreach(Text t in textlist){
			t.text=startingnumber.ToString();
			t.transform.parent.name=startingnumber.ToString();
			startingnumber++;
		}
	}
	

}
