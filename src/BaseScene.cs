/*
 * Shows or hides a single view object; subclasses can override Open and Close.
 */
using UnityEngine;

public class BaseScene : MonoBehaviour {

	public GameObject	view;

	public virtual void Open() {
		view.SetActive(true);
	}
	
	public virtual void Close() {
		view.SetActive(false);
	}
}
