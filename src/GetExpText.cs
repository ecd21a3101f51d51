using UnityEngine;

public class GetExpText : MonoBehaviour {

	// Use this for initialization
	float timer;
	float _lifetime = 1f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		
		if (timer >= _lifetime) {
			Destroy(gameObject);
		} else {
			float y = gameObject.transform.position.y;
			y += 0.3f;
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,y);
		}
	}
}
