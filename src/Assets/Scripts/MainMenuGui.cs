/*
 * Runs the main-menu scene. Start shows ads and, when InGameGui.back has set currentstatus to 1,
 * opens the level list directly. The button handlers switch panels and set
 * QuitManager.CurrentState, so the Escape handler knows which screen to leave. The chosen level
 * reaches the next scene through a static field.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuGui : MonoBehaviour {
	public GameObject mainpanel;
	public GameObject levelspanel;
	public GameObject settingpanel;
    public GameObject packagepanel;
    public GameObject levelpanel;
	public TransformationPanel trnspanel;
    public QuitManager qman;
	public Sprite ontextuer;
	public Sprite offtextuer;
	public Image buttontextuer;
	private bool soundon=true;
    public static int currentstatus = 0;
	void Start() {
        AdsManager adMgr = AdsManager.SharedObject();
        adMgr.ShowBanner();
        adMgr.ShowAdmobInterstitial();
        if(currentstatus==1){
            mainpanel.SetActive(false);
            levelpanel.SetActive(true);
            levelspanel.SetActive(true);
            QuitManager.CurrentState=QuitManager.State.Levels;
        }
	}



	/// <summary>
	/// Hands the two panels to the TransformationPanel and activates it; that component decides
	/// what happens to each panel.
	/// </summary>
	void settrnspanel(GameObject paneltoon,GameObject paneltooff){
		trnspanel.paneltoon=paneltoon;
		trnspanel.paneltooff=paneltooff;
		trnspanel.gameObject.SetActive(true);
	}

	public void Play (){

        QuitManager.CurrentState = QuitManager.State.Packages;
        GameManager.clicksound();
        packagepanel.SetActive(true);
        levelpanel.SetActive(false);
		levelspanel.SetActive(false);
		settrnspanel(levelspanel,mainpanel);
	}
    public void levelback()
        {
        // Takes the same path as the Escape key, including its one-second press lock.
        qman.quitpressed();
        GameManager.clicksound();
        }
	public void selectleve (int levelnumber) {
        QuitManager.CurrentState = QuitManager.State.Gameplay;
        GameManager.clicksound();
		// The field is static, so the value outlasts the load of scene 1.
		GridInitializer.currentlevelnumber = levelnumber;
        Application.LoadLevel(1);
	}

	public void settings() {
        QuitManager.CurrentState = QuitManager.State.Setting;
        GameManager.clicksound();
		settingpanel.SetActive(true);
	}

	IEnumerator unsetting(){
        GameManager.clicksound();
        // The background is hidden while the child Animator plays its leave trigger. It is
        // re-enabled before deactivation so the panel looks whole when it opens again.
        settingpanel.GetComponent<Image>().enabled=false;
        settingpanel.GetComponentInChildren<Animator>().SetTrigger("leave");
		yield return new WaitForSeconds(1f);
        settingpanel.GetComponent<Image>().enabled=true;
        settingpanel.SetActive(false);
	}



	public void settingback() {
        QuitManager.CurrentState = QuitManager.State.Mainmenu;
        StartCoroutine(unsetting());
	}

	public void soundonoff() {
		soundon=!soundon;
		buttontextuer.sprite=soundon?ontextuer:offtextuer;
		GameManager.soundon=soundon;
		// Needs an active object tagged settingclick with an AudioSource. Otherwise
		// FindGameObjectWithTag returns null and this line throws.
		GameObject.FindGameObjectWithTag("settingclick").GetComponent<AudioSource>().Play();
		GameManager.setsound(soundon);
	}
}
