/*
 * Numbers its child package buttons with consecutive indices and fills each one from
 * LevelManager.PACKAGEARRAY whenever the panel is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;



public class packageButtonTextuerManager : MonoBehaviour {
	public List<packagebuttonmanager> buttonslist;
	public Text [] textlist;
	public int startingnumber;
	// Use this for initialization
	void Awake () {
		foreach(Transform t in transform){
			buttonslist.Add(t.GetComponent<packagebuttonmanager>());
			// The child's name stores its package index, which updatetextuers parses back.
			t.name = startingnumber.ToString();
			startingnumber++;
		}

	}

	void OnEnable () {
		updatetextuers();
	}

	public void updatetextuers(){
		for(int i = 0 ; i < buttonslist.Count ;i ++){
			int packageindex = int.Parse(buttonslist[i].gameObject.name);
			// Buttons beyond the number of packages keep their current look.
			if(packageindex < LevelManager.PACKAGEARRAY.Count){
				Package package = LevelManager.PACKAGEARRAY[packageindex];
				buttonslist[i].setsettings(package);
			}
		}
	}
}
