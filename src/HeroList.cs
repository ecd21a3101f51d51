using UnityEngine;

public class HeroList : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void HeroClick()
	{
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("HeroStatus" , 0.2f);
	}
}
