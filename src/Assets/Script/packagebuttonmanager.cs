/*
 * Enables a package button, its child buttons and its star counter only when the package is
 * unlocked, showing for example "12/180"; a locked package leaves the button as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class packagebuttonmanager : MonoBehaviour {
	public GameObject starstext;
	public GameObject lockedsprite;

	public void setsettings(Package package){
		if (package.isunlock == true) {

			starstext.SetActive(true);
			starstext.GetComponent<Text>().text = package.earnedstars+"/"+package.totalstars;
			gameObject.GetComponent<Button> ().interactable = true;
			foreach(Button b in GetComponentsInChildren<Button>()){
				b.interactable = true;
			}
			lockedsprite.SetActive(false);

		}
	}

}
