/*
 * Holds one puzzle level's number, star rating, target, best score, unlock flag and square grid of
 * block placement strings, and renders them as a log line or as the XML fragment that
 * Package.toXML joins together.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class Level 
{

	public int levelnumber;
	public int stars =0;
	public int best;
	public int target;
	public bool isunlock =false;
	public string[,] blockplacment;
	
	
	public Level()
	{
		blockplacment = new string[4,4];
	}

	public int setBest{
		get{
			return best;
		}
		// A lower value replaces best, and zero counts as no score yet, so the first value is
		// always taken and a higher later value is ignored.
		set{
			if(value <= best || best == 0){
				best = value;
				// With target 10, a best of 10 or less gives 3 stars, and a best of 16 falls
				// through to 0 stars.
				if(best-target <= 0){
					stars = 3;
				}
				if(best-target > 0 && best-best <= 1){
					stars = 2;
				}
				if(best-target > 2 && best-best <= 5){
					stars = 1;
				}
				if(best-target > 5){
					stars = 0;
				}
			}
		}
	}

	public int setStars{
		get{
			return stars;
		}
		set{

		}
	}
	public void setsize(int length){
		blockplacment = new string[length,length];
	}

	public string tostring(){
		string str = levelnumber+","+stars+","+isunlock;
		return str;
	}
	public void print(){
		Debug.Log ("Level Number : "+levelnumber +"      "+"Stars : "+stars+"  Target : "+target + "    Best : "+best+ "       Unlocked : "+isunlock +"\n"+toXML());
	}
	public string toXML(){
		string placment = string.Empty;
		int count =blockplacment.GetLength(0);
		
		// GetLength(0) bounds both loops, so the grid is read as square; a 2x2 grid of a,b,c,d
		// becomes "a|b:c|d".
		for (int i = 0 ; i< count; i ++) {
			for( int j = 0; j < count ; j++){
				placment += blockplacment[i,j];
				if (j <count-1) {
					placment +="|";
				}
			}
			if (i < count-1) {
				placment +=":";
			}
			
		}
		
		
		
		string levelXML = "\n\t<level>\n\t\t<levelnumber>"
			+															levelnumber
			+															"</levelnumber>\n\t\t\t<stars>"
			+															stars
			+															"</stars>\n\t\t\t<target>"
			+															target
			+															"</target>\n\t\t\t<best>"
			+															best
			+															"</best>\n\t\t\t<isunlocked>"
			+															isunlock.ToString().ToLower()
			+															"</isunlocked>\n\t\t\t<placment>"
			+															placment
			+															"</placment>\n\t</level>";
		
		
		return levelXML;
}
}
