/*
 * Plays a one-shot sword swing on Start: the object turns to 90 degrees on z while moving locally
 * up and left, then after 0.15 s glides to its resting local position over one second.
 */
using UnityEngine;

public class TrainSword : MonoBehaviour
{
	float Rotate;
	float x;
	float y;
	float speed = 500.0f;
	// Use this for initialization
	void Start () {
		iTween.RotateTo(this.gameObject,iTween.Hash("z",90,"time",0.3f));
		iTween.MoveTo(this.gameObject,iTween.Hash ("x",-0.1f,"time",0.35f,"y",0.12f,"islocal",true));
		iTween.MoveTo(this.gameObject,iTween.Hash ("x",-0.19f,"y",0.02f,"time",1.0f,"islocal",true,"delay",0.15f));
	}
	
	// Update is called once per frame
	void Update () {

	}
}
