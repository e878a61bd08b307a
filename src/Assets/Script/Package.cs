/*
 * Groups levels into a package with unlock and star totals; toXML writes the package fields and
 * then each level's own XML, in list order, inside one package element.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class Package
{
	public List<Level> levelist = new List<Level> ();
	public int totalstars =0;
	public int earnedstars = 0;
	public bool isunlock =false;
	public Package(){

	}

	public void print(){
		foreach (Level l in levelist) {
			l.print();
				}
	}
	public void additem(Level level){
		levelist.Add (level);
		// Sets the total to 180 on every add, whatever the number of levels.
		totalstars = 180;
	}
	

	public string toXML(){

		string package = "<package>\n\t<isunlocked>"
			+			isunlock.ToString().ToLower()
			+			"</isunlocked>\n\t<totalstars>"
			+			totalstars
			+			"</totalstars>\n\t<earnedstars>"
			+			earnedstars
			+			"</earnedstars>";

		foreach (Level l in levelist) {
			package+=l.toXML();
				}
		package+="\n</package>";
		return package;
	}
}
