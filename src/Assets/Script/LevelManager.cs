/*
 * Holds package and level progress in static fields that survive scene loads. It copies the
 * selected layout into GridInitializer before scene 1 loads, rates a finished level by comparing
 * moves with its target, and saves all packages as XML. updateDataBase is the save path, called
 * from this class and from GridInitializer when a path completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using UnityEngine.UI;
public class LevelManager : MonoBehaviour {
	 public static List<Package> PACKAGEARRAY;
	 public static int currentpackage;
	 public  static int currentlevel;
	 public Text currentleveltext; 
	 public Text bestmoves;
	 public GameObject [] mainstars;
	 public GameObject levelcompletepanel;
 	 public GameObject[] stars;
	void Start(){
		// currentlevel is zero-based, so it is shown plus one.
		currentleveltext.text = (currentlevel+1).ToString();
		for(int i = 0; i < PACKAGEARRAY[currentpackage].levelist[currentlevel].stars ; i ++){
			mainstars[i].SetActive(true);
		}
		bestmoves.text = PACKAGEARRAY[currentpackage].levelist[currentlevel].best.ToString();
	}


	static StreamWriter fileWriter;

	public static void startlevelsetting(){
		// Must run before scene 1 loads, because GridInitializer.Awake sizes its grid from
		// levelplacment.
		GridInitializer.levelplacment = PACKAGEARRAY [currentpackage].levelist [currentlevel].blockplacment;

	}

	
	
	public static void loadlevel(){

		Application.LoadLevel (1);
	}
	public void loadnextlevel(){
		updateDataBase();
		// Advances while a later level exists in the package. After the last level it returns to
		// scene 0 and sets the main-menu state.
		if (currentlevel < PACKAGEARRAY[currentpackage].levelist.Count-1) {
			currentlevel ++;
			QuitManager.CurrentState = QuitManager.State.Gameplay;
			startlevelsetting();
			Application.LoadLevel (1);

		} else {
			QuitManager.CurrentState = QuitManager.State.Mainmenu;
			startlevelsetting();
			Application.LoadLevel (0);
		}

	}
	
	
	
	public void levelcomplete() {
		StartCoroutine (enablestars ());
	}
	
	IEnumerator enablestars(){




		// On the last level of a package, this unlocks the next package if there is one; otherwise
		// it shows the game-complete text.
		if (currentlevel >= PACKAGEARRAY[currentpackage].levelist.Count-1) {

			if(currentpackage+1 < PACKAGEARRAY.Count){
				PACKAGEARRAY[currentpackage+1].isunlock = true;
				updateDataBase();
				levelcompletepanel.transform.GetChild(0).FindChild("PackageComplete").gameObject.SetActive(true);
			} else {
				levelcompletepanel.transform.GetChild(0).FindChild("GameCompletetext").gameObject.SetActive(true);
			}
		}
		levelcompletepanel.SetActive(true);
		yield return new WaitForSeconds (0.3f);
			int starrating = 0;
		Level selectedlevel = PACKAGEARRAY[currentpackage].levelist[currentlevel];
			// Rating by moves over target: at or under the target gives 3 stars, 1–2 over gives 2,
			// 3–5 over gives 1, and more gives 0. For example, a target of 10 with 13 moves is 3
			// over, so 1 star.
			if(GameManager.moves-selectedlevel.target<=0){
						starrating= 3;
			}
			if(GameManager.moves-selectedlevel.target >0 && GameManager.moves-selectedlevel.target <= 2){
						starrating = 2;
				}
			if(GameManager.moves-selectedlevel.target >2 && GameManager.moves-selectedlevel.target <= 5){
						starrating = 1;
				}
			if(GameManager.moves-selectedlevel.target >5){
						starrating = 0;	
				}
		// Stars appear one at a time, 0.2 seconds apart.
		for(int i = 0 ; i < starrating; i ++){
			yield return new WaitForSeconds(0.2f);
			stars[i].SetActive(true);
		}
		
		yield return new WaitForSeconds(0f);
	}


	public static void updateDataBase(){
		QuitManager.CurrentState = QuitManager.State.LevelComplete;
		if(currentlevel +1 < PACKAGEARRAY[currentpackage].levelist.Count){
			PACKAGEARRAY[currentpackage].levelist[currentlevel+1].isunlock = true;
		}
		// setBest receives this run's move count.
		PACKAGEARRAY[currentpackage].levelist[currentlevel].setBest = GameManager.moves;
		
		// The whole package list is rewritten each time, wrapped in a single packages root
		// element.
		string XMLstring = "<packages>\n";
		foreach (Package package in PACKAGEARRAY)
		{
			XMLstring += package.toXML();
		}
		XMLstring += "</packages>";
		Database.createORwriteConfigFile(Database.path,"Edit.txt", XMLstring);
	}
}
