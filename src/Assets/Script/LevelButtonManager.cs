/*
 * Shows one level button as locked or unlocked, with its number and earned stars, taken from a
 * Level record.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonManager : MonoBehaviour {
	public GameObject lockedtext;
	public GameObject unlocktext;
	public GameObject [] stars;
	public Image backgroundimage;
	public Sprite lockedsprite;
	public Sprite unlockedsprite;

	public void setsettings(Level level){

		string txt = level.levelnumber.ToString ();
		unlocktext.GetComponent<Text> ().text = txt;
		lockedtext.GetComponent<Text> ().text = txt;

		backgroundimage.sprite = level.isunlock ? unlockedsprite : lockedsprite;

		if (level.isunlock == true) {
			unlocktext.SetActive(true);
			lockedtext.SetActive(false);

			// Buttons are only enabled here; for a locked level their current state is left
			// unchanged.
			foreach(Button b in GetComponentsInChildren<Button>()){
				b.interactable = true;
			}
		} else {
			unlocktext.SetActive(false);
			lockedtext.SetActive(true);
		}
		// Hides all three stars, then shows the first level.stars of them, so level.stars must not
		// exceed the stars array length.
		for(int i =0 ; i< 3; i ++){
			stars[i].SetActive(false);
		}
		for(int i =0 ; i< level.stars; i ++){
			stars[i].SetActive(true);
		}
	}
	public void setolocked(){
		gameObject.GetComponent<Button> ().interactable = false;
		backgroundimage.sprite = lockedsprite;
		unlocktext.SetActive(false);
		lockedtext.SetActive(true);
		for(int i =0 ; i< 3; i ++){
			stars[i].SetActive(false);
		}
	}
}
