/*
 * Moves a sparkle to a random local position (x −16 to 28, y −1 to 39) when its sprite animation's
 * timer reads 0. sw blocks a second jump on the very next frame.
 */
using UnityEngine;

public class RareKira : MonoBehaviour {
	private SpriteAnimation	spa;
	private bool			sw;

	void Start () {
		spa	=	GetComponent<SpriteAnimation>();
		sw	=	false;
	}
	
	void Update () {
		
		if(spa.AnimTimer==0 && !sw){
			sw	=	true;
			int	x	=	Random.Range (-16,29);
			int	y	=	Random.Range (-1,40);

			transform.localPosition	=	new Vector3(x,y);
		}else{
			sw	=	false;
		}
	}
}
