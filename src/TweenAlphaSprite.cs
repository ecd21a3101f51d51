using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the object's sprite or image from fromAlpha to toAlpha over duration seconds once Play
/// is called. FinishFlg is 0 while the fade runs and 1 when it has ended. A Play with the settings
/// of the fade that is running lets it run on; other settings start a new fade.
/// </summary>
public class TweenAlphaSprite : MonoBehaviour
{
	public float fromAlpha = 1f;
	public float toAlpha = 0f;
	public float duration = 1f;
	public int FinishFlg = 1;
	private float timer;
	private bool playing;
	private float playingFrom, playingTo, playingDuration;

	public void Play ()
	{
		if (playing && fromAlpha == playingFrom && toAlpha == playingTo && duration == playingDuration) {
			return;
		}
		playingFrom = fromAlpha;
		playingTo = toAlpha;
		playingDuration = duration;
		timer = 0;
		playing = true;
		FinishFlg = 0;
		SetAlpha (fromAlpha);
	}

	void Update ()
	{
		if (!playing) {
			return;
		}
		timer += Time.deltaTime;
		float rate = duration > 0 ? Mathf.Clamp01 (timer / duration) : 1f;
		SetAlpha (fromAlpha + (toAlpha - fromAlpha) * rate);
		if (rate >= 1f) {
			playing = false;
			FinishFlg = 1;
			Finished ();
		}
	}

	protected virtual void Finished ()
	{
	}

	private void SetAlpha (float alpha)
	{
		SpriteRenderer sp = GetComponent<SpriteRenderer> ();
		if (sp != null) {
			Color c = sp.color;
			c.a = alpha;
			sp.color = c;
		}
		Image img = GetComponent<Image> ();
		if (img != null) {
			Color c = img.color;
			c.a = alpha;
			img.color = c;
		}
	}
}
