/*
 * Shows the sprites in clips in turn on the attached SpriteRenderer, advancing one frame each time
 * interval seconds build up. After the last frame it wraps to the first if isLoop is set;
 * otherwise it holds the last frame, calls onFinished once (which destroys the object when
 * destroyOnFinished is set) and sets isFinish, which other code can poll.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteAnimation : MonoBehaviour {
	public delegate void OnFinished();
	public List<Sprite> clips = new List<Sprite> ();
	
	public float interval;
	public bool isLoop;
	public bool destroyOnFinished;
	public bool isFinish;
	public OnFinished onFinished;
	
	SpriteRenderer spriteRenderer;
	public int currentClip;
	public float AnimTimer;

	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		AnimTimer = 0f;
		
		if (destroyOnFinished) {
			onFinished += delegate {
				Destroy(gameObject);
			};
		}
	}

	void Start () {
		currentClip = 0;
		isFinish = false;
	}

	void Update(){
		AnimTimer += Time.deltaTime;
		if (AnimTimer >= interval) {
			AnimTimer = 0;
			if(clips.Count>0){
				StartCoroutine("WaitForIntarval");
			}
		}
		
	}

	void WaitForIntarval(){
		currentClip++;
		
		if (currentClip >= clips.Count) {
			if(isLoop){
				currentClip = 0;
			}
			else {
				currentClip = clips.Count - 1;
				if (!isFinish && onFinished != null) {
					onFinished();
				}
				isFinish=true;
			}
		}
		spriteRenderer.sprite = clips [currentClip];
	}

}
