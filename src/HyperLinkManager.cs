/*
 * Opens two fixed web pages in the browser from UI event triggers and ignores the event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HyperLinkManager : MonoBehaviour {

	public void OpenEvsarex(BaseEventData e){
		Application.OpenURL("http://studio.example");
	}

	public void OpenDalroNo(BaseEventData e){
		Application.OpenURL("http://heart-recovery.example");
	}
}
