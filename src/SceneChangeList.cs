/*
 * Holds one shared static list of strings; the component itself does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SceneChangeList : MonoBehaviour {

	public static List<string> SceneChangeArray = new List<string>();

	void Start () {
		
	}
	

	void Update () {
		
	}
}
