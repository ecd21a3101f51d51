using UnityEngine;

/// <summary>
/// A TweenAlphaSprite that, when the fade ends, sends callWhenFinished to eventReceiver.
/// </summary>
public class TweenAlphaSpriteSP : TweenAlphaSprite
{
	public GameObject eventReceiver;
	public string callWhenFinished;

	protected override void Finished ()
	{
		if (eventReceiver != null && !string.IsNullOrEmpty (callWhenFinished)) {
			eventReceiver.SendMessage (callWhenFinished);
		}
	}
}
