/*
 * Unity components for a grid-based block puzzle that share state through LevelManager statics. A
 * grid editor fills a square panel with cells, places block prefabs chosen by short codes in
 * row-major order, and logs the layout as level XML. Database parses that same XML format into
 * packages of levels, merges the bundled copy into the saved copy, and publishes the list as
 * LevelManager.PACKAGEARRAY, which the level buttons, package title and selection handlers then
 * read. A ball follows waypoints by heading to the nearest remaining one until none are left, then
 * reports the level complete. GameManager counts moves and switches audio sources on or off.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using UnityEngine.UI;


/// <summary>
/// Grid editor: Start builds rows×rows empty cells, each addbrick call fills the next cell in
/// row-major order, and toXML serializes the filled cells back into the placement string that
/// Database parses.
/// </summary>
public class gridsettings : MonoBehaviour
{
    /// <summary>
    /// Empty grid cells in creation order, so the cell at row i, column j is at index i*rows + j.
    /// </summary>
    public List<GameObject> blocks;
    /// <summary>
    /// Objects placed by addbrick in placement order, so their index matches the cell they went
    /// into; toXML walks this list.
    /// </summary>
    public List<GameObject> generatedblocks;
    public AutoGridLayout autogridlayout;
    public GameObject panel;
    public GameObject image;
    /// <summary>
    /// Side length of the square grid; both the cell count (rows*rows) and the row wrap in addbrick
    /// and toXML depend on it.
    /// </summary>
    public int rows;
    public Vector2 spacing;
    //======================Blocks=================================
    public GameObject NormalBlock;
    public  GameObject verticalblock;
    public GameObject horizontalblock;
    public GameObject turnBlockDR;
    public GameObject turnBlockDL;
    public GameObject turnBlockUR;
    public GameObject turnBlockUL;
    public GameObject StartBlockUp;
    public GameObject StartBlockDown;
    public GameObject StartBlockLeft;
    public GameObject StartBlockRight;
    public GameObject EndBlockUp;
    public GameObject EndBlockDown;
    public GameObject EndBlockLeft;
    public GameObject EndBlockRight;
    //=============================================================//
    public int currentrow = 0;
    public int currentcolumn = 0;
    //==============levelsettings==================================
    public Text levelnumber;
    public Text target;
    // Use this for initialization
    void Start()
    {
        // The spacing is applied before the cells are created under the panel the layout arranges.
        autogridlayout.spacing = spacing;
        // Cells are added as children in order, so list order and the panel's child order stay the
        // same.
        for (int i = 0; i < rows*rows; i++)
        {
            GameObject obj = Instantiate(image) as GameObject;
            obj.transform.parent = panel.transform;
            blocks.Add(obj);
        }

    }
    /// <summary>
    /// The clicked object's name is both the lookup code and the name given to the copy, and toXML
    /// later maps that same name to its XML token, so the two switch statements must list the same
    /// codes.
    /// </summary>
    public void addbrick(GameObject obj)
    {
        GameObject newobj = null;
        // Codes ending in Y or N set CanMove on the new block's NewBlock component; start and end
        // blocks are left with their prefab's setting.
        switch (obj.transform.name)
        {
            case "SD":
                newobj = Instantiate(StartBlockDown) as GameObject;
                break;
            case "SL":
                newobj = Instantiate(StartBlockLeft) as GameObject;
                break;
            case "SR":
                newobj = Instantiate(StartBlockRight) as GameObject;
                break;
            case "SU":
                newobj = Instantiate(StartBlockUp) as GameObject;
                break;
            case "ED":
                newobj = Instantiate(EndBlockDown) as GameObject;
                break;
            case "EL":
                newobj = Instantiate(EndBlockLeft) as GameObject;
                break;
            case "ER":
                newobj = Instantiate(EndBlockRight) as GameObject;
                break;
            case "EU":
                newobj = Instantiate(EndBlockUp) as GameObject;
                break;
            case "HY":
                newobj = Instantiate(horizontalblock) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = true;
                break;
            case "HN":
                newobj = Instantiate(horizontalblock) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = false;
                break;
            case "VY":
                newobj = Instantiate(verticalblock) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = true;
                break;
            case "VN":
                newobj = Instantiate(verticalblock) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = false;
                break;
            case "TDRY":
                newobj = Instantiate(turnBlockDR) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = true;
                break;
            case "TDRN":
                newobj = Instantiate(turnBlockDR) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = false;
                break;
            case "TDLY":
                newobj = Instantiate(turnBlockDL) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = true;
                break;
            case "TDLN":
                newobj = Instantiate(turnBlockDL) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = false;
                break;
            case "TULY":
                newobj = Instantiate(turnBlockUL) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = true;
                break;
            case "TULN":
                newobj = Instantiate(turnBlockUL) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = false;
                break;
            case "TURY":
                newobj = Instantiate(turnBlockUR) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = true;
                break;
            case "TURN":
                newobj = Instantiate(turnBlockUR) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = false;
                break;
            case "NORMAL":
                newobj = Instantiate(NormalBlock) as GameObject;
                newobj.GetComponent<NewBlock>().CanMove = false;
                break;
            case "EMPTY":
                // EMPTY is a bare GameObject with no NewBlock component, so nothing sets CanMove
                // on it.
                newobj = new GameObject("EMPTY");
                break;
        }   
        if(newobj != null)
        {
            newobj.transform.name = obj.transform.name;
            generateblock(obj, newobj, currentrow, currentcolumn);
        }
        generatedblocks.Add(newobj);
        // The cursor advances even when the name matched no case. Example with rows = 4: the
        // fourth call leaves currentcolumn at 4, 4 % 4 == 0, so the next call fills row 1, column
        // 0.
        currentcolumn++;
        if (currentcolumn % rows == 0)
        {
            currentrow++;
            currentcolumn = 0;
        }
    }
    /// <summary>
    /// Converts the row/column pair to a flat index, for example rows = 5, i = 2, j = 3 gives 13.
    /// It parents the new block under that cell and copies the clicked button's sprite onto the
    /// cell's Image.
    /// </summary>
    void generateblock(GameObject clickedobject,GameObject createdobj, int i, int j)
    { 
        int index = i * rows + j;
        createdobj.transform.parent = blocks[index].transform;
        blocks[index].GetComponent<Image>().sprite = clickedobject.GetComponent<Image>().sprite;

    }
    //==============================TOXML FILE=======================================================================================
    public void toXML()
    {
        // Builds the same element layout that Database reads. Stars and best are written as 0, and
        // no isunlocked element is written.
        string data = string.Empty;
        data += "<level>\n";
        // int.Parse throws a FormatException if the level number or target field does not hold an
        // integer.
        data += "<levelnumber>"+int.Parse(levelnumber.text)+"</levelnumber>\n";
        data += "<stars>0</stars>\n";
        data += "<target>" + int.Parse(target.text) + "</target>\n";
        data += "<best>0</best>\n";
        data += "<placment>";
        string info = string.Empty;
        for (int i= 0; i< generatedblocks.Count; i++)
        {
            // Rows are separated by ':' and cells within a row by '|'. With rows = 3 and nine
            // blocks the result is "a|b|c:d|e|f:g|h|i". Database splits on the same two
            // characters.
            if(i % rows == 0 && i>0)
            {
                info += ":";
            }
            else if(i!=0)
            { 
                info += "|";
            }
            
            // Each token is a kind followed by comma-separated parts: a direction for start and
            // end blocks, a Y/N movable flag for straight blocks, and both for turns.
            switch (generatedblocks[i].transform.name)
            {
                case "SD":
                    info += "start,D";
                    break;
                case "SL":
                    info += "start,L";
                    break;
                case "SR":
                    info += "start,R";
                    break;
                case "SU":
                    info += "start,U";
                    break;
                case "ED":
                    info += "end,D";
                    break;
                case "EL":
                    info += "end,L";
                    break;
                case "ER":
                    info += "end,R";
                    break;
                case "EU":
                    info += "end,U";
                    break;
                case "HY":
                    info += "horizontal,Y";
                    break;
                case "HN":
                    info += "horizontal,N";
                    break;
                case "VY":
                    info += "vertical,Y";
                    break;
                case "VN":
                    info += "vertical,N";
                    break;
                case "TDRY":
                    info += "turn,DR,Y";
                    break;
                case "TDRN":
                    info += "turn,DR,N";
                    break;
                case "TDLY":
                    info += "turn,DL,Y";
                    break;
                case "TDLN":
                    info += "turn,DL,N";
                    break;
                case "TULY":
                    info += "turn,UL,Y";
                    break;
                case "TULN":
                    info += "turn,UL,N";
                    break;
                case "TURY":
                    info += "turn,UR,Y";
                    break;
                case "TURN":
                    info += "turn,UR,N";
                    break;
                case "NORMAL":
                    info += "normal";
                    break;
                case "EMPTY":
                    info += "null";
                    break;

            }
        }
        data += info;
        data += "</placment>\n";
        data += "</level>\n";
        // The XML is only written to the log here and is not saved to a file.
        Debug.Log(data);
    }

    public void restart()
    {
        // Reloads the scene that is currently loaded, which rebuilds the grid and clears the
        // cursor and lists.
        Application.LoadLevel(Application.loadedLevel);
    }
}
//===========================================================================================================================


public class PackagenamePrinter : MonoBehaviour
{
    public Text titleText;
    void Start()
    {
        // Turns the zero-based package index into a letter: 0 gives "A", 2 gives "C".
        titleText.text += "  " + (char)('A' + LevelManager.currentpackage);
    }


    void Update()
    {

    }
}





//==============================================================================================
public class Ballmove : MonoBehaviour
{
    public List<Transform> waypoints;
    public float speed = 2;
    public bool startball = false;

    public Transform endPoint;
    /// <summary>
    /// Must be called before startball is set, because Update reads endPoint; the first target is
    /// always the first list entry.
    /// </summary>
    public void initilizeball()
    {
        GameObject.FindGameObjectWithTag("ballrollingsound").GetComponent<AudioSource>().Play();
        GameObject.FindGameObjectWithTag("wiinningsound").GetComponent<AudioSource>().Play();
        endPoint = waypoints[0];
    }
    /// <summary>
    /// Ensures the completion sounds and levelcomplete run only once.
    /// </summary>
    bool flag = false;
    void Update()
    {
        if (startball && waypoints.Count>0)
       {
            // Moves at most speed * deltaTime per frame in x and y while keeping the ball's own z.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3( endPoint.position.x,endPoint.position.y, transform.position.z), Time.deltaTime * speed);
            float distance = Vector3.Distance(transform.position, endPoint.position);
            // Within 0.1 units the waypoint counts as reached and a new target is chosen.
            if (distance < 0.1f)
            {
                endPoint = closest();
            }
        }
    }

    /// <summary>
    /// Removes the reached waypoint, then scans all remaining ones for the one closest to the
    /// ball's current position. When none are left it returns null, and Update then stops because
    /// the list is empty, so the null target is never used.
    /// </summary>
    Transform closest()
    {
        waypoints.Remove(endPoint);
        if (waypoints.Count <= 0)
        {
            if (!flag)
            {
                GameObject.FindGameObjectWithTag("ballrollingsound").GetComponent<AudioSource>().Stop();
                GameObject.FindGameObjectWithTag("ballstop").GetComponent<AudioSource>().Play();
                FindObjectOfType<LevelManager>().levelcomplete();
                flag = true;
            }
            return null;
        }
        Transform min = waypoints[0];
        float min_distance = Vector3.Distance(transform.position, min.position);
         for(int i =0; i<waypoints.Count;i++)
        {
            float temp_distance = Vector3.Distance(transform.position, waypoints[i].position);
            if (temp_distance < min_distance)
            {
                min = waypoints[i];
                min_distance = temp_distance;
            }
        }
        // On ties the earlier list entry wins, because only a strictly smaller distance replaces
        // min.
        return min;
    }

}
//==============================================================================================


public class ButtonTextuerManager : MonoBehaviour
{

    public List<LevelButtonManager> buttonslist;
    public Text[] textlist;
    public int startingnumber;
    /// <summary>
    /// Gives each Text child a consecutive number starting at startingnumber and renames the Text's
    /// parent to that number. For example, startingnumber 1 with three texts gives "1", "2", "3".
    /// updatetextuers and Database.selectlevel later parse these names. startingnumber ends one
    /// past the last number.
    /// </summary>
    void Awake()
    {
        textlist = gameObject.GetComponentsInChildren<Text>();
        foreach (Text text in textlist)
        {
            text.text = startingnumber.ToString();
            text.transform.parent.name = startingnumber.ToString();
            startingnumber++;
        }
        // Only direct children are collected; a child without LevelButtonManager adds null to the
        // list.
        foreach(Transform child in transform)
        {
            buttonslist.Add(child.GetComponent<LevelButtonManager>()) ;
        }
    }

    /// <summary>
    /// Refreshes the buttons each time the page is shown, so unlocks made since the last visit
    /// appear.
    /// </summary>
    void OnEnable()
    {
        updatetextuers();
        Debug.Log("asdasdas");
    }
    /// <summary>
    /// Reads LevelManager.PACKAGEARRAY and currentpackage, so both must already be set, as
    /// Database.Awake and selectpackage do.
    /// </summary>
    public void updatetextuers()
    {
        Debug.Log(LevelManager.currentpackage);
        Package package = LevelManager.PACKAGEARRAY[LevelManager.currentpackage];
        for(int i =0; i<buttonslist.Count; i++)
        {
            // Button names are 1-based level numbers, so level n maps to levelist[n - 1].
            int level = int.Parse(buttonslist[i].gameObject.name);
            // Numbers past the package's level count are shown locked. For example, button "12" in
            // a package with 10 levels is locked.
            if (level <= package.levelist.Count )
            {
                if (package.levelist[level - 1].isunlock)
                {
                    buttonslist[i].setsettings(package.levelist[level - 1]);
                    
                }
                else
                {
                    buttonslist[i].setolocked();
                }
            }
            else
            {
                buttonslist[i].setolocked();
            }
        }

        
    }

}
//================================================================================================================

public class Database : MonoBehaviour
{

    

    XmlDocument levelDoc;

    XmlNodeList packageslist;

    public List<Package> packagearray;

    public Text pathtextbox;

    /// <summary>
    /// Folder holding Edit.txt, chosen per platform in Awake and used by updateDataBase.
    /// </summary>
    public static string path;

    public GameObject packagespanel;
    public GameObject levelsnumberpanel;
    public TransformationPanel trnspanel;


    void Start()
    {
    }
    /// <summary>
    /// Joins the lines with no separator, so line breaks in the file are dropped. A missing file
    /// returns the literal "error" instead of content.
    /// </summary>
    public static string LoadFile(string path, string name)
    {
        FileInfo configfile = new FileInfo(path+"//"+name);
        if (!configfile.Exists)
        {
            return "error";
        }

        StreamReader theReader = File.OpenText(path + "//" + name);
        string info = string.Empty;
        string temp;
        while ((temp = theReader.ReadLine()) != null)
        {
            info += temp;

        }
        theReader.Close();
        theReader.Dispose();
        return info;

    }
    /// <summary>
    /// CreateText creates the file or overwrites an existing one, so the whole file is replaced by
    /// info plus a trailing newline.
    /// </summary>
    public static void createORwriteConfigFile(string path, string name, string info)
    {
        FileInfo configfile = new FileInfo(path + "//" + name);
        StreamWriter sw = configfile.CreateText();
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();
    }


    //==========================================================================================================================
    //==========================  Create All The Element
    void appendupdateinfile(string info, string path)
    {
        List<Package> temppackageslist = new List<Package>();
        XmlDocument updateDoc = new XmlDocument();
        updateDoc.XmlResolver = null;
        updateDoc.LoadXml(info);
        XmlNodeList updatepackageslist = updateDoc.GetElementsByTagName("packages");
        foreach (XmlNode packagesnode in updatepackageslist)
        {
            XmlNodeList packagenodes = packagesnode.ChildNodes;
            foreach (XmlNode packagenode in packagenodes)
            {
                Package temppackage = new Package();
                XmlNodeList packagefields = packagenode.ChildNodes;
                foreach (XmlNode packagefield in packagefields)
                {
                    if (packagefield.Name == "level")
                    {
                        Level templevel = new Level();
                        XmlNodeList levelfields = packagefield.ChildNodes;
                        foreach (XmlNode levelfield in levelfields)
                        {
                            if (levelfield.Name == "levelnumber")
                            {
                                templevel.levelnumber = int.Parse(levelfield.InnerText);
                            }
                            if (levelfield.Name == "stars")
                            {
                                templevel.stars = int.Parse(levelfield.InnerText);
                            }
                            if (levelfield.Name == "target")
                            {
                                templevel.target = int.Parse(levelfield.InnerText);
                            }
                            if (levelfield.Name == "best")
                            {
                                templevel.best = int.Parse(levelfield.InnerText);
                            }
                            if (levelfield.Name == "isunlocked")
                            {
                                templevel.isunlock = bool.Parse(levelfield.InnerText);
                            }
                            if (levelfield.Name == "placment")
                            {
                                // The grid is taken as square: the row count is also used as the
                                // column count. A row with fewer '|'-separated cells than rows
                                // would throw IndexOutOfRangeException.
                                string[] rows = levelfield.InnerText.Split(':');
                                int length = rows.GetLength(0);
                                templevel.setsize(length);
                                for (int i = 0; i < length; i++)
                                {
                                    string[] columns = rows[i].Split('|');
                                    for (int j = 0; j < length; j++)
                                    {
                                        templevel.blockplacment[i, j] = columns[j];
                                    }
                                }
                            }


                        }
                        temppackage.additem(templevel);
                    }
                    if (packagefield.Name == "totalstars")
                    {
                        temppackage.totalstars = int.Parse(packagefield.InnerText);
                    }
                    if (packagefield.Name == "earnedstars")
                    {
                        temppackage.earnedstars = int.Parse(packagefield.InnerText);
                    }
                    if (packagefield.Name == "isunlocked")
                    {
                        temppackage.isunlock=bool.Parse(packagefield.InnerText);
                    }


                }
                calculatetotalstars(temppackage);
                temppackageslist.Add(temppackage);

            }
        }
        for (int i = 0; i < temppackageslist.Count; i++)
        {
            // Matching is by index, so a bundled package or level lines up with the saved one at
            // the same position.
            if (i > packagearray.Count - 1)
            {
                packagearray.Add(temppackageslist[i]);
            }
            else
            {
                for(int j =0; j<temppackageslist[i].levelist.Count;j++)
                {
                    if (j > packagearray[i].levelist.Count-1)
                    {
                        packagearray[i].levelist.Add(temppackageslist[i].levelist[j]);
                    }
                    else
                    {
                        if(temppackageslist[i].levelist[j].isunlock)
                        {
                            packagearray[i].levelist[j].isunlock = temppackageslist[i].levelist[j].isunlock;
                        }
                        packagearray[i].levelist[j].levelnumber = temppackageslist[i].levelist[j].levelnumber;
                        packagearray[i].levelist[j].blockplacment = temppackageslist[i].levelist[j].blockplacment;
                    }
                }
                if (temppackageslist[i].isunlock)
                {
                    packagearray[i].isunlock = temppackageslist[i].isunlock;
                }
            }
            calculatetotalstars(packagearray[i]);

        }
        updateDataBase();






    }
    /// <summary>
    /// Rebuilds the whole file from each Package.toXML and overwrites Edit.txt in Database.path.
    /// </summary>
    public void updateDataBase()
    {
        string data = "<packages>\n";
        foreach (Package package in packagearray)
        {
            data += package.toXML();

        }
        data+= "</packages>";
        Database.createORwriteConfigFile(Database.path, "Edit.txt", data);
    }

    /// <summary>
    /// When PACKAGEARRAY is already filled (the scene was loaded again), it only recomputes the
    /// star totals. Otherwise it picks a folder per platform, seeds Edit.txt from the bundled
    /// resource on first run, parses the saved file, merges the bundled data, and publishes the
    /// result.
    /// </summary>
    void Awake()
    {
        if (LevelManager.PACKAGEARRAY != null && LevelManager.PACKAGEARRAY.Count>0)
        {
            foreach (Package package in LevelManager.PACKAGEARRAY)
            {
                calculatetotalstars(package);
            }
            return;
        }
        packagearray = new List<Package>();
        levelDoc = new XmlDocument();
        levelDoc.XmlResolver = null;
        TextAsset tempdata =  Resources.Load("Edit", typeof(TextAsset)) as TextAsset;

        path = string.Empty;
        
        if(Application.platform== RuntimePlatform.Android)
        {
            path = Application.persistentDataPath;
        }
        
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            path = Application.dataPath;
        }
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            path = Application.dataPath;
        }

        FileInfo configfile = new FileInfo(path + "//Edit.txt");
        if (!configfile.Exists)
        {
            // On first run the bundled text becomes the saved file, so the merge below finds
            // matching data.
            createORwriteConfigFile(Database.path, "Edit.txt", tempdata.text);

        }

        string info = LoadFile(Database.path, "Edit.txt");
        // Same parsing as appendupdateinfile, but the result goes straight into packagearray.
        levelDoc.LoadXml(info);
        packageslist = levelDoc.GetElementsByTagName("packages");
        foreach (XmlNode packagesnode in packageslist)
        {
            XmlNodeList packagenodes = packagesnode.ChildNodes;
            foreach (XmlNode packagenode in packagenodes)
            {
                Package temppackage = new Package();
                XmlNodeList packagefields = packagenode.ChildNodes;
                foreach (XmlNode packagefield in packagefields)
                {
                    if (packagefield.Name == "level")
                    {
                        Level templevel = new Level();
                        XmlNodeList levelfields = packagefield.ChildNodes;
                        foreach (XmlNode levelfield in levelfields)
                        {
                            if (levelfield.Name == "levelnumber")
                            {
                                templevel.levelnumber = int.Parse(levelfield.InnerText);
                            }
                            if (levelfield.Name == "stars")
                            {
                                templevel.stars = int.Parse(levelfield.InnerText);
                            }
                            if (levelfield.Name == "target")
                            {
                                templevel.target = int.Parse(levelfield.InnerText);
                            }
                            if (levelfield.Name == "best")
                            {
                                templevel.best = int.Parse(levelfield.InnerText);
                            }
                            if (levelfield.Name == "isunlocked")
                            {
                                templevel.isunlock = bool.Parse(levelfield.InnerText);
                            }
                            if (levelfield.Name == "placment")
                            {
                                string[] rows = levelfield.InnerText.Split(':');
                                int length = rows.Length;
                                templevel.setsize(length);
                                for (int i = 0; i < length; i++)
                                {
                                    string[] columns = rows[i].Split('|');
                                    for (int j = 0; j < length; j++)
                                    {
                                        templevel.blockplacment[i, j] = columns[j];
                                    }
                                }
                            }


                        }
                        temppackage.additem(templevel);
                    }
                    if (packagefield.Name == "totalstars")
                    {
                        temppackage.totalstars = int.Parse(packagefield.InnerText);
                    }
                    if (packagefield.Name == "earnedstars")
                    {
                        temppackage.earnedstars = int.Parse(packagefield.InnerText);
                    }
                    if (packagefield.Name == "isunlocked")
                    {
                        temppackage.isunlock = bool.Parse(packagefield.InnerText);
                    }


                }
                calculatetotalstars(temppackage);
                packagearray.Add(temppackage);

            }
        }

        PlayerPrefs.SetInt(Application.version, 1);
        // Runs after the saved data is loaded, so levels added to the bundled resource reach
        // players who already have a save, while their progress is kept.
        appendupdateinfile(tempdata.text, path);
        // Only when there is more than one package is the first level of each non-empty package
        // unlocked.
        if (packagearray.Count > 1)
        {
            foreach (Package package in packagearray)
            {
                if(package.levelist.Count>0)
                {
                    package.levelist[0].isunlock = true;
                }
                
            }
        }


        // LevelManager keeps this same list, so later changes to either one are visible through
        // both.
        LevelManager.PACKAGEARRAY = packagearray;
        foreach (Package package in LevelManager.PACKAGEARRAY)
        {
            calculatetotalstars(package);
        }

    }

    void printlevels()
    {
        foreach (Package p in LevelManager.PACKAGEARRAY)
        {
            foreach (Level l in p.levelist)
            {
                l.print();
            }
        }
    }

    /// <summary>
    /// Each level is worth 3 stars, so 12 levels give totalstars 36. earnedstars is the sum of the
    /// levels' stars.
    /// </summary>
    void calculatetotalstars(Package p)
    {
        int totalstars = p.levelist.Count * 3;
        int earned = 0;
        foreach (Level l in p.levelist)
        {
            earned += l.stars;
        }
        p.totalstars = totalstars;
        p.earnedstars = earned;
    }

    /// <summary>
    /// Locked packages only play the click sound. Unlocked ones set currentpackage, which
    /// ButtonTextuerManager and PackagenamePrinter read, then swap to the level page and request an
    /// interstitial ad.
    /// </summary>
    public void selectpackage(int packageindex)
    {
        GameManager.clicksound();
        if (LevelManager.PACKAGEARRAY[packageindex].isunlock)
        {
            QuitManager.CurrentState = QuitManager.State.Levels;
            LevelManager.currentpackage = packageindex;
            settrnspanel(levelsnumberpanel, packagespanel);
            AdsManager adsmanger = AdsManager.SharedObject();
            adsmanger.ShowAdmobInterstitial();
        }
        
    }
    /// <summary>
    /// The button's name is the 1-based level number set by ButtonTextuerManager, so "5" selects
    /// levelist[4]. Locked levels do nothing beyond the click sound.
    /// </summary>
    public void selectlevel(GameObject obj)
    {
        GameManager.clicksound();
        int level = int.Parse(obj.name)-1;
        if (LevelManager.PACKAGEARRAY[LevelManager.currentpackage].levelist[level].isunlock == true)
        {
            QuitManager.CurrentState = QuitManager.State.Gameplay;
            LevelManager.currentlevel = level;
            LevelManager.startlevelsetting();
            LevelManager.loadlevel();
        }
    }

    public void levelnumberback()
    {
        QuitManager.CurrentState = QuitManager.State.Packages;
        settrnspanel(packagespanel, levelsnumberpanel);
    }


    /// <summary>
    /// Passes the panels to show and hide to the TransformationPanel, then activates it to carry
    /// out the switch.
    /// </summary>
    void settrnspanel(GameObject paneltoon,GameObject paneltooff)
    {
        trnspanel.paneltoon = paneltoon;
        trnspanel.paneltooff = paneltooff;
        trnspanel.gameObject.SetActive(true);
        
    }
    



    

}
//================================================================================================================


public class GameManager : MonoBehaviour
{
    public static int moves;
    /// <summary>
    /// Static copies of the scene's Text fields, set in Awake, let the static blockmoved update the
    /// counter.
    /// </summary>
    public static Text movecounter;
    public static Text bestmoves;

    public Text movetextbox;
    public Text bestmovetext;

    /// <summary>
    /// Static, so the on/off choice survives scene loads and is applied again in each new scene's
    /// Awake.
    /// </summary>
    public static bool soundon = true;
    void Awake()
    {
        movecounter = movetextbox;
        bestmoves = bestmovetext;
        setsound(soundon);
    }
    
    /// <summary>
    /// Resets the count when a scene starts; the static value would otherwise carry over from the
    /// previous level.
    /// </summary>
    void Start()
    {
        moves = 0;
    }

    


    /// <summary>
    /// A flag of 1 counts a move; any other value takes one back. The counter text and move sound
    /// update either way.
    /// </summary>
    public static void blockmoved(int flag)
    {
        if (flag == 1)
        {
            moves++;
        }
        else
        {
            moves--;
        }
        movecounter.text = moves.ToString();
        GameObject.FindGameObjectWithTag("blockmovesound").GetComponent<AudioSource>().Play();

    }


    public static void clicksound()
    {
        GameObject.FindGameObjectWithTag("clicksound").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Enables or disables every AudioSource that FindObjectsOfType returns, which covers active
    /// objects only. Sources tagged "settingclick" are skipped, so the sound toggle button stays
    /// audible.
    /// </summary>
    public static void setsound(bool soundval)
    {
        AudioSource[] audiolist = FindObjectsOfType<AudioSource>();
        foreach (AudioSource s in audiolist)
        {
            if (s.gameObject.tag== "settingclick")
            {
                continue;
            }
            s.enabled = soundval;
        }
    }

   
}
