/*
 * Builds a puzzle grid from a square string layout. Awake maps the existing child cells into a
 * row-major matrix. Start then instantiates one block prefab per cell and records occupancy in the
 * static movmentmatrix, which NewBlock reads and updates when a block slides. After each move,
 * updateallblockslink rebuilds pathBlocks as a chain of linked blocks growing from the start
 * block. Update watches for the end block joining that chain, then sends the ball along the
 * collected path points, flings the unused tiles away and saves progress.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GridInitializer : MonoBehaviour {
	public static int currentlevelnumber = 1;
	public GameObject[,] blocks;
	public List<GameObject> Bloks; 
	public List<NewBlock> BlocksScript;
	/// <summary>
	/// Chain of connected blocks. Index 0 is the start block, added in fillGrid, and it is the only
	/// entry kept when the chain is rebuilt.
	/// </summary>
	public List<GameObject> pathBlocks;
	private string[,] currentlevel;
	private List<string[,]> levellist = new List<string[,]>();
	
	//blocks prefabs
	public GameObject NormalBlock;
	public GameObject ball;
	public GameObject verticalblock;
	public GameObject horizontalblock;
	public GameObject turnBlockDR;
	public GameObject turnBlockDL;
	public GameObject turnBlockUR;
	public GameObject turnBlockUL;
	//start and end
	public GameObject StartBlockUp;
	public GameObject StartBlockDown;
	public GameObject StartBlockLeft;
	public GameObject StartBlockRight;
	public GameObject EndBlockUp;
	public GameObject EndBlockDown;
	public GameObject EndBlockLeft;
	public GameObject EndBlockRight;
	public GameObject hintRL;
	public GameObject hintLR;
	GameObject end;
	GameObject BALL;
	/// <summary>
	/// Shared occupancy grid. 1 marks a filled or blocked cell, and 0 marks an empty cell that a
	/// block may slide into.
	/// </summary>
	public static int[,] movmentmatrix;
	/// <summary>
	/// Set by LevelManager.startlevelsetting before this scene loads. Awake reads its size, so it
	/// must be assigned first. Each entry is a comma-separated cell code such as "turn,DR,N".
	/// </summary>
	public static string[,] levelplacment;
	public GameObject panelobject;
	int arraysize;
	public Canvas canvas;
	public Text completetext;
	/// <summary>
	/// Set once a completed path has been handled, so Update launches the ball and saves only once.
	/// </summary>
	bool flag;
	public List<Transform> pathpoints;
	void Awake(){
		arraysize = levelplacment.GetLength (0);
		movmentmatrix = new int[arraysize, arraysize];
		blocks = new GameObject[arraysize, arraysize];
		// Includes every descendant in depth-first order. Entries not named GameField count as
		// cells: the first arraysize*arraysize are kept and any further ones are destroyed. For a
		// 4x4 layout with 20 such children, the last 4 are removed.
		Transform[] blockscomponents = gameObject.GetComponentsInChildren<Transform>();
		int count = 0;
		foreach(Transform t in blockscomponents){
			if (count < arraysize * arraysize) {
				if (t.name != "GameField") {
					Bloks.Add(t.gameObject);
				}
			} else {
				Destroy(t.gameObject);
			}
			if(t.name != "GameField"){
			count++;
			}

		}

		count = 0;

		for (int i = 0; i < arraysize; i++) {

			for (int j = 0; j < arraysize; j++) {

				// Row-major mapping: cell (i,j) is Bloks[i*arraysize+j], so in a 4x4 grid row 1,
				// column 2 takes index 6.
				blocks [i, j] = Bloks [count];
				count++;
			}
		}
		GetComponent<AutoGridLayout> ().m_IsColumn = true;
		GetComponent<AutoGridLayout>().m_Column = arraysize;
	}
	// Use this for initialization
	void Start () {

		levellist = new List<string[,]>();
		levellist.Add (levelplacment);
		// Only one layout is ever in the list, so currentlevelnumber must be 1 here.
		currentlevel = levellist [currentlevelnumber-1];
		for (int i = 0; i < arraysize; i ++) {
			for (int j= 0; j < arraysize; j ++) {
				// Every cell starts occupied. fillGrid later clears hint and unrecognised cells to
				// 0, while movable blocks keep 1.
				movmentmatrix[i,j] =1;
			}
		}
		for (int i =0; i< arraysize; i ++) {
			for (int j =0; j< arraysize; j ++) {
				fillGrid(i,j);
			}
		}
	}


	void fillGrid(int row, int col){
		GameObject createdobject = null;
		// The first token picks the block type. The second is a direction or, for horizontal and
		// vertical, "N" to lock the block. Turn blocks carry the lock flag in a third token.
		string[] arr = currentlevel[row, col].Split(',');
		switch(arr[0]){
		case "start":
			
			if(arr[1] == "D"){
				createdobject = Instantiate(StartBlockDown) as GameObject;
			}
			if(arr[1] == "L"){
				createdobject = Instantiate(StartBlockLeft) as GameObject;
			}
			if(arr[1] == "R"){
				createdobject = Instantiate(StartBlockRight) as GameObject;
			}
			if(arr[1] == "U"){
				createdobject = Instantiate(StartBlockUp) as GameObject;
			}		
			
			generateblock(createdobject,row, col);
			createdobject.GetComponent<NewBlock>().CanMove = false;
			createdobject.GetComponent<NewBlock>().settextuer();
			movmentmatrix[row,col] = 1;
			// The start block becomes the first and permanent entry of the chain that linking
			// extends.
			pathBlocks.Add(createdobject);
			
			// The ball is placed as a sibling of the start block inside the same cell, at the
			// block's position.
			BALL = Instantiate(ball) as GameObject;
			BALL.transform.SetParent(createdobject.transform.parent);
			BALL.transform.localPosition = createdobject.transform.localPosition;
			BALL.transform.localScale = Vector3.one * 0.95f;

			BALL.GetComponent<RectTransform>().sizeDelta = Vector2.one*4;

			break;
		case "end":
			if(arr[1] == "D"){
				createdobject = Instantiate(EndBlockDown) as GameObject;
			}
			if(arr[1] == "L"){
				createdobject = Instantiate(EndBlockLeft) as GameObject;
			}
			if(arr[1] == "R"){
				createdobject = Instantiate(EndBlockRight) as GameObject;
			}
			if(arr[1] == "U"){
				createdobject = Instantiate(EndBlockUp) as GameObject;
			}	
			
			generateblock(createdobject,row, col);
			createdobject.GetComponent<NewBlock>().CanMove = false;
			createdobject.GetComponent<NewBlock>().settextuer();
			movmentmatrix[row,col] = 1;
			end = createdobject;
			break;
		case "horizontal":
			createdobject = Instantiate(horizontalblock) as GameObject;
			generateblock(createdobject,row, col);
			if(arr[1] == "N"){
				createdobject.GetComponent<NewBlock>().CanMove = false;
				createdobject.GetComponent<NewBlock>().settextuer();
				movmentmatrix[row,col] = 1;
			}
			break;
		case "hint":
			// Hints are kept in a local variable, so createdobject stays null and the hint is not
			// registered as a NewBlock. Its cell is marked empty so blocks can slide onto it.
			GameObject Createhint=null;
			if(arr[1] == "RL"){
				Createhint = Instantiate(hintRL) as GameObject;

			}
			if(arr[1] == "LR"){
				Createhint = Instantiate(hintLR) as GameObject;

			}
			
			generateblock(Createhint,row, col);
			movmentmatrix[row,col] = 0;
			break;
		case "vertical":
			createdobject = Instantiate(verticalblock) as GameObject;
			generateblock(createdobject,row, col);
			if(arr[1] == "N"){
				createdobject.GetComponent<NewBlock>().CanMove = false;
				createdobject.GetComponent<NewBlock>().settextuer();
				movmentmatrix[row,col] = 1;
			}
			break;
		case "turn":
			if(arr[1] == "DR"){
				createdobject = Instantiate(turnBlockDR) as GameObject;
			}
			
			if(arr[1] == "DL"){
				createdobject = Instantiate(turnBlockDL) as GameObject;
			}
			
			if(arr[1] == "UR"){
				createdobject = Instantiate(turnBlockUR) as GameObject;
			}
			if(arr[1] == "UL"){
				createdobject = Instantiate(turnBlockUL) as GameObject;
			}
			generateblock(createdobject,row, col);
			if(arr[2] == "N"){
				createdobject.GetComponent<NewBlock>().CanMove = false;
				createdobject.GetComponent<NewBlock>().settextuer();
				movmentmatrix[row,col] = 1;
			}
			break;
		case "normal":
			createdobject = Instantiate(NormalBlock) as GameObject;
			generateblock(createdobject,row, col);
			movmentmatrix[row,col] = 1;
			break;
		default :
			// Any other code leaves the cell empty and creates nothing.
			movmentmatrix[row,col] = 0;
			break;		
		}
		// Each created block learns its cell and this grid, so its moves can update movmentmatrix
		// and trigger a link rebuild.
		if(createdobject){
			createdobject.GetComponent<AspectRatioFitter>().enabled = true;
			createdobject.GetComponent<NewBlock>().row =row;
			createdobject.GetComponent<NewBlock>().column = col;
			createdobject.GetComponent<NewBlock>().gi = this;
			BlocksScript.Add(createdobject.GetComponent<NewBlock>());
		}
		
		
		
		
	}
	void generateblock(GameObject createdobj, int i, int j){
		// Parents the block to its cell and resets its position and scale so it sits in that cell.
		createdobj.transform.parent = blocks[i,j].transform;
		createdobj.transform.localPosition = new Vector3(0, 0, 0);
		createdobj.name = createdobj.name.TrimEnd("(Clone)".ToCharArray());
		createdobj.transform.localScale = Vector3.one;
		
	}
	
	/// <summary>
	/// Follows the chain from its current tail. It appends every block linked to the tail that is
	/// not yet in pathBlocks, then recurses on the new tail until a pass adds nothing. When one
	/// tail links to several new blocks, only the last one added is followed further.
	/// </summary>
	public void linking() {

		GameObject lastblock = pathBlocks[pathBlocks.Count-1];
		List<GameObject> linker = lastblock.GetComponent<NewBlock> ().LinkedObjects;
		int counter = 0;	
		foreach (GameObject obj in linker) {
			if(!pathBlocks.Contains(obj)){
			
				counter++;
				pathBlocks.Add(obj);
			}
			
		}
		
		if (counter>0) {
			linking();
		}
	}
	
	/// <summary>
	/// Runs after a block moves. Each block first recomputes its LinkedObjects, then the chain is
	/// cut back to the start block and regrown by linking.
	/// </summary>
	public void updateallblockslink() {
		for(int i = 0 ;i< BlocksScript.Count ;i++){
			BlocksScript[i].updateLink();
		}
		pathBlocks.RemoveRange (1, pathBlocks.Count - 1);
		linking ();
		
		
	}
	// Update is called once per frame
	void Update () {
		// end is in the chain only when an unbroken series of links reaches it from the start
		// block.
		if (pathBlocks.Contains(end)) {
			completetext.text = "Path Complete";
			if(!flag){
				getallpathpoints();
				BALL.GetComponent<Ballmove>().waypoints = pathpoints;
				BALL.GetComponent<Ballmove>().initilizeball();
				BALL.GetComponent<Ballmove>().startball = true;
				// Moves the ball two levels up the hierarchy so it no longer sits inside a grid
				// cell while it travels.
				BALL.transform.SetParent(BALL.transform.parent.parent.parent);
				flag = true;
				throwremaningtiels();
				LevelManager.updateDataBase();
			}
		} else {
			completetext.text = "Path Incomplete";
		}
	}
	void getallpathpoints(){
		// Waypoints are concatenated in chain order, so the ball travels from the start block
		// toward the end.
		for(int i = 0; i< pathBlocks.Count ;i++){
			
			foreach(GameObject pathobj in pathBlocks[i].GetComponent<NewBlock>().pathpoints){
				pathpoints.Add(pathobj.transform);
				
			}
		}
	}
	public void throwremaningtiels(){

		// Changes the global 2D gravity for the whole scene so the released tiles fall.
		Physics2D.gravity = new Vector3(0,-25,0);
		for(int i = 0 ;i< BlocksScript.Count ;i++){
			// Blocks off the path become dynamic bodies, get a random spin and an upward push,
			// leave the grid and are destroyed after 10 seconds. Blocks on the path are locked in
			// place.
			if(!pathBlocks.Contains(BlocksScript[i].gameObject)){
				BlocksScript[i].GetComponent<Rigidbody2D>().isKinematic = false;
				BlocksScript[i].GetComponent<Rigidbody2D>().AddTorque(Random.Range(-500,500));
				BlocksScript[i].GetComponent<Rigidbody2D>().AddForce(Vector2.up * Random.Range(100,500) + Vector2.right*(Random.Range(-1,1) * Random.Range(-100,100)));

				// Moving the cell to the end of its siblings draws it above the others before the
				// block is lifted out of the grid.
				BlocksScript[i].transform.parent.SetAsLastSibling();
				BlocksScript[i].transform.parent = BlocksScript[i].transform.parent.parent.parent;
				if(BlocksScript[i].GetComponent<AspectRatioFitter>()){
					BlocksScript[i].GetComponent<AspectRatioFitter>().enabled = false;
				}
				Destroy(BlocksScript[i].gameObject,10);
			} else {
				BlocksScript[i].CanMove = false;
			}
		}
	}
}
