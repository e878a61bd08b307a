/*
 * Records block moves as block and direction pairs on a stack, and reverses the latest one on
 * request by replaying its stored direction through NewBlock.move with "N".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public  class UndoScript : MonoBehaviour {

	public GameObject BLOCKD;
	public class Undo{
		public string movedirection;
		public GameObject block;
		public Undo(){}
		public Undo(GameObject Block, string direction){
			movedirection = direction;
			block = Block;

		}
		public void UndoBlock(){
		
			block.GetComponent<NewBlock>().move (movedirection,"N");
			
		}
	}

	 public Stack<Undo> undostack;

	void Start () {
		undostack = new Stack<Undo> ();
	}


	public void inserttostack(GameObject block , string dir){
		BLOCKD = block;
		undostack.Push (new Undo (block,dir));
	}

	public void UndoMove(){
		// The count check makes undo on an empty history do nothing.
		if (undostack.Count > 0) {
			undostack.Pop().UndoBlock();
		}
	}

	public void UNDO(){
		UndoMove ();
	}
}
