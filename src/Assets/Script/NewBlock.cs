/*
 * A grid tile that slides one cell at a time into empty cells of GridInitializer.movmentmatrix and
 * reports its connections. After each move request it snaps into its cell and asks the grid to
 * rebuild links. updateLink treats two Link nodes within 0.2 units as joined and may append this
 * tile to the path chain.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class NewBlock : MonoBehaviour {
	
	public bool CanMove;
	public int row;
	public int column;
	public GridInitializer  gi;
	public List<GameObject>Nodes;
	public List<GameObject> pathpoints;
	public List<GameObject> LinkedObjects;
    public Sprite lockedsprite;
    public Image image;
	int axislimit;
	void Awake () {


		// Link-tagged descendants are connection points, and pathpoint-tagged ones are ball
		// waypoints.
		foreach(Transform t in GetComponentsInChildren<Transform>()){

			if(t.tag == "Link"){
				Nodes.Add(t.gameObject);
			}
			if(t.tag =="pathpoint"){
				pathpoints.Add(t.gameObject);
			}
		}
		// Tiles are created in GridInitializer.Start, after its Awake has allocated the matrix, so
		// the size is available here.
		axislimit = GridInitializer.movmentmatrix.GetLength (0);
	}

    public void settextuer()
    {
        image.sprite = lockedsprite;
    }

	public void moveright(string flag){
		// A move happens only inside the grid and only into a cell marked 0, and the old cell is
		// then cleared. For example, in a 4x4 grid a tile at column 3 cannot move right.
		if (column < axislimit-1){
			
			if(GridInitializer.movmentmatrix[row,column+1] == 0){
				GridInitializer.movmentmatrix[row,column+1] = 1;
				GridInitializer.movmentmatrix[row,column] = 0;
				column++;
				// With flag "Y" the opposite direction is pushed to the undo stack and blockmoved
				// gets 1; any other flag passes 0.
				if(flag =="Y"){
					FindObjectOfType<UndoScript>().inserttostack(gameObject, "Left");
					GameManager.blockmoved(1);
				} else {
					GameManager.blockmoved(0);
				}
				
			}
		}
	}
	
	
	public void moveleft(string flag){
		if(column>0){
			if(GridInitializer.movmentmatrix[row,column-1] == 0){
				GridInitializer.movmentmatrix[row,column-1] = 1;
				GridInitializer.movmentmatrix[row, column] = 0;
				
				column--;
				if(flag =="Y"){
					FindObjectOfType<UndoScript>().inserttostack(gameObject, "Right");
					GameManager.blockmoved(1);
				} else {
					GameManager.blockmoved(0);
				}
			}
		}
	}
	
	
	public void movedown(string flag){
		if(row<axislimit-1){
			if(GridInitializer.movmentmatrix[row+1,column] == 0){
				GridInitializer.movmentmatrix[row+1,column] = 1;
				GridInitializer.movmentmatrix[row, column] = 0;
				
				row++;
				if(flag =="Y"){
					FindObjectOfType<UndoScript>().inserttostack(gameObject, "Up");
					GameManager.blockmoved(1);
				} else {
					GameManager.blockmoved(0);
				}
			}
		}
	}
	public void moveup(string flag){
		if(row>0 ){
			if(GridInitializer.movmentmatrix[row-1,column] == 0){
				GridInitializer.movmentmatrix[row-1, column] = 1;
				GridInitializer.movmentmatrix[row, column] = 0;

				row--;
				if(flag =="Y"){
					FindObjectOfType<UndoScript>().inserttostack(gameObject, "Down");
					GameManager.blockmoved(1);
				} else {
					GameManager.blockmoved(0);
				}
			}
		}
	}


	public void move(string direction, string flag){
		if (!CanMove)
			return;
		
		if (direction == "Right") {
			moveright (flag);
		} else if (direction == "Left") {
			moveleft (flag);
		}else if (direction == "Up") {
			moveup (flag);
		}else if (direction == "Down") {
			movedown (flag);
		}
		
		// Runs even when no move happened, reseating the tile in its current cell, and then
		// triggers a full link rebuild.
		transform.parent = gi.blocks [row, column].transform;
		transform.localPosition = new Vector3 (0, 0, 0);
		gi.updateallblockslink ();
		
	}

	public void updateLink(){
		LinkedObjects.Clear();
		
		foreach (GameObject Thislink in Nodes) {
			
			foreach (NewBlock nb in gi.BlocksScript) {
				List<GameObject> links = nb.Nodes;
				
				foreach(GameObject otherlink in links){
					float distance = Vector2.Distance(Thislink.transform.position,otherlink.transform.position);
					if(distance < 0.2f){
						// The tile is the parent of the matched node, so Link nodes must be direct
						// children of their tile. Matches with this tile's own nodes are skipped.
						GameObject linkedobject = otherlink.transform.parent.gameObject;
						if(linkedobject != gameObject && !LinkedObjects.Contains(linkedobject)){
							LinkedObjects.Add(linkedobject);
						}

						// If the matched tile is the current tail of the chain, this tile is
						// appended.
						if(gi.pathBlocks[gi.pathBlocks.Count-1] == linkedobject && !gi.pathBlocks.Contains(gameObject)){
							gi.pathBlocks.Add(gameObject);
						}
					}
				}
			}
		}
	}
}
