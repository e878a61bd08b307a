/*
 * In-game buttons for sound, pause, resume, restart and going back to the level list. Each handler
 * sets QuitManager.CurrentState, so the Escape handler in QuitManager agrees with what is on
 * screen. Sound changes go through GameManager's static flag and setsound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InGameGui : MonoBehaviour {
	public GameObject pausepanel;
	public Sprite ontextuer;
	public Sprite offtextuer;
	private bool soundon=true;
	public Image buttontextuer;
	void Start(){
        AdsManager adMgr = AdsManager.SharedObject();
        adMgr.HideBanner();
	}
	public void soundonoff(){
		soundon=!soundon;
		buttontextuer.sprite=soundon?ontextuer:offtextuer;
		GameManager.soundon=soundon;
		GameManager.setsound(soundon);
		GameManager.clicksound();
	}
	public void pause(){
		GameManager.clicksound();
		// The pause panel opens only while the ball's startball flag is false, but the
		// interstitial below is requested either way.
		if(!GameObject.FindObjectOfType<Ballmove>().startball){
            QuitManager.CurrentState = QuitManager.State.Pause;
			pausepanel.SetActive(true);
        }
        AdsManager adMgr = AdsManager.SharedObject();
        adMgr.ShowHeyzapInterstitial();
    }
    public void resume(){
        QuitManager.CurrentState = QuitManager.State.Gameplay;
        GameManager.clicksound();
		// Time scale is restored before the coroutine starts, because WaitForSeconds counts scaled
		// time.
		Time.timeScale=1f;
		StartCoroutine(unpause());
	}
	IEnumerator unpause(){
		pausepanel.GetComponent<Image>().enabled=false;
		pausepanel.GetComponentInChildren<Animator>().SetTrigger("leave");
		yield return new WaitForSeconds(1f);
		pausepanel.GetComponent<Image>().enabled=true;
		pausepanel.SetActive(false);
	}
	public void Restart(){
        QuitManager.CurrentState = QuitManager.State.Gameplay;
        GameManager.clicksound();
        Application.LoadLevel(Application.loadedLevel);
	}

	public void back ()
	{
        QuitManager.CurrentState = QuitManager.State.Levels;
        // This static value survives the scene load. When MainMenuGui.Start reads 1, it opens the
        // level list instead of the main panel.
        MainMenuGui.currentstatus = 1;
        GameManager.clicksound();
        Application.LoadLevel(0);
	}
}
