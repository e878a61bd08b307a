/*
 * A screen-state machine for the back/Escape key across both scenes. The static CurrentState,
 * which the GUI scripts also write, records which screen is showing. From it, quitpressed picks
 * the panel to close or open and moves to the previous state. After each accepted press, presses
 * are locked for one second, which matches the one-second exit wait in changestate. quityes closes
 * the app, and quitno dismisses the quit panel and restores a state that fits the loaded scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class QuitManager : MonoBehaviour {
    public enum State
    {
        Mainmenu,
        Setting,
        Quit,
        Packages,
        Levels,
        Gameplay,
        Pause,
        LevelComplete
    }
    /// <summary>
    /// Static, so it keeps its value across Application.LoadLevel calls.
    /// </summary>
    public static State CurrentState =State.Mainmenu;
	public GameObject Mainpanel;
	public GameObject quitpanel;
	public GameObject settingpanel;
	public GameObject LEVELSpanel;
    public GameObject levelpanel;
    public GameObject packagespanel;
    public GameObject gameplaypanel;
    public GameObject pausepanel;
    public GameObject completepanel;
    public TransformationPanel trnspanel;
	private bool canpress=true;
	void Start () {
	canpress=true;
	}




	void settrnspanel(GameObject paneltoon,GameObject paneltooff){
		trnspanel.paneltoon=paneltoon;
		trnspanel.paneltooff=paneltooff;
		trnspanel.gameObject.SetActive(true);
	}
      

    public void quitpressed(){
		// Debounce: canpress stays false until changepress runs one second later, so repeated
		// Escape presses within that time are ignored.
		if(canpress){
			canpress=false;
			Invoke("changepress",1f);
            if (CurrentState == State.Mainmenu)
            {
				quitpanel.SetActive(true);
                CurrentState=State.Quit;
			}
            else if(CurrentState==State.Setting){
				StartCoroutine(changestate(settingpanel));
                CurrentState=State.Mainmenu;
			}
            else if(CurrentState==State.Quit){
				StartCoroutine(changestate(quitpanel));
                CurrentState=State.Mainmenu;
			}
            else if(CurrentState==State.Packages){
				settrnspanel(Mainpanel,LEVELSpanel);
                CurrentState=State.Mainmenu;
			}
            else if (CurrentState == State.Levels)
            {
                settrnspanel(packagespanel, levelpanel);
                CurrentState = State.Packages;

			}
            else if(CurrentState==State.Gameplay && !FindObjectOfType<Ballmove>().startball){
                pausepanel.SetActive(true);
                CurrentState=State.Pause;
			}
            else if(CurrentState==State.Pause){
				StartCoroutine(changestate(pausepanel));
                CurrentState=State.Gameplay;
			}
            else if (CurrentState == State.LevelComplete)
            {
                // Leaves a finished level by loading scene 0.
                CurrentState = State.Mainmenu;
                Application.LoadLevel(0);
			}
		}
	}

	IEnumerator changestate(GameObject panel){
		GameManager.clicksound();
		panel.GetComponent<Image>().enabled=false;
		panel.GetComponentInChildren<Animator>().SetTrigger("leave");
		yield return new WaitForSeconds(1f);
		panel.GetComponent<Image>().enabled=true;
		panel.SetActive(false);
	}

	void changepress(){
		canpress=true;
	}
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.Escape)){
			quitpressed();
		}
	}

	public void tryit(){
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racer");
		
	}

	public void quityes(){
		Application.Quit();
	}
	public void quitno(){
        // Scene index 0 is taken as the menu and any other index as gameplay, to pick the state
        // the dialog returns to.
        if (Application.loadedLevel == 0)
        {
            CurrentState = State.Mainmenu;
        }
        else {
            CurrentState = State.Gameplay;
        }
        StartCoroutine(changestate(quitpanel));
	}
}
