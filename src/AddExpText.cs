/*
 * Places a floating text at a random offset, moves it up 0.5 units every frame and destroys it
 * once one second has passed.
 */
using UnityEngine;

public class AddExpText : MonoBehaviour
{
    private float fadecount;
    private float FadeTime = 1f;
	// Use this for initialization
	void Start ()
	{
		FadeTime = 1f;
		float x = Random.Range (-80, 80);
		float y = Random.Range (-30, -100);
		gameObject.transform.localPosition = new Vector3(x,y);
	}
	
	// Update is called once per frame
	void Update ()
	{
		fadecount += Time.deltaTime;
		float x = gameObject.transform.localPosition.x;
		float y = gameObject.transform.localPosition.y;
		y += 0.5f;
		gameObject.transform.localPosition = new Vector3(x,y);
        // fadecount sums frame times, so at 60 frames per second the text lasts about 60 frames
        // and rises about 30 units.
        if (FadeTime <= fadecount)
		{
			Destroy(gameObject);
		}
	}
}
