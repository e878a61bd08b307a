/*
 * Hides one object, or swaps panels by activating one and deactivating another.
 */
using UnityEngine;

public class TransformationPanel : MonoBehaviour {

	public GameObject Obj;
	public GameObject paneltoon;
	public GameObject paneltooff;
	public void turnoffobject(){
		Obj.SetActive (false);
	}

	public void transformpanels(){
		paneltoon.SetActive(true);
		paneltooff.SetActive(false);

	}
}
