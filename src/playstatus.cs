using UnityEngine;

using UnityEngine.UI;

using System.Data;//追加
using Mono.Data.Sqlite;//追加
using System.Numerics;

public class playstatus : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
