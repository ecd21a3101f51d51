/*
 * Fades a Text component's alpha through a timed cycle. FADE_IN ramps alpha from 0 to 1 over
 * fadeInTime, IN holds it for inTime, FADE_WAIT waits for waittime, FADE_OUT ramps it down over
 * fadeOutTime, and OUT keeps it hidden for outTime before setting finish. The cycle starts from
 * whatever fadeState is set to, and WAIT falls through to the default case with no change.
 */
using UnityEngine;
using UnityEngine.UI ;

public class fade : MonoBehaviour {
    public enum FADE_STATE {
        FADE_IN,
        IN,
        FADE_OUT,
        WAIT,
        FADE_WAIT,
        OUT
    } ;

    public FADE_STATE fadeState ;
    public float fadeInTime = 0.5f ;
    public float inTime = 0.5f ;
    public float fadeOutTime = 0.5f ;
    public float outTime = 0.5f ;
    public float waittime = 0.5f ;

    public float currentTime ;
    private Color textColor;

    public bool finish ;

    void Start () {
        textColor = GetComponent<Text>().color ;
        finish = false ;
    }
	
	void Update () {
        switch ( fadeState ) {
        case FADE_STATE.FADE_IN :
            currentTime += Time.deltaTime ;
            if ( currentTime > fadeInTime ) {
                // The overshoot past the phase length is carried into the next phase instead of
                // being dropped, so the timing does not drift with frame length.
                currentTime -= fadeInTime ;
                fadeState = FADE_STATE.IN ;
                textColor.a = 1 ;
            } else {
                textColor.a = currentTime / fadeInTime ;
            }
            break ;
        case FADE_STATE.FADE_WAIT :
            currentTime += Time.deltaTime ;
            if ( currentTime > waittime ) {
                currentTime -= waittime ;
                fadeState = FADE_STATE.FADE_OUT ;
            }
            break ;
        case FADE_STATE.IN :
            currentTime += Time.deltaTime ;
            if ( currentTime > inTime ) {
                currentTime -= inTime ;
                fadeState = FADE_STATE.FADE_WAIT ;
                textColor.a = 1 - currentTime / fadeOutTime ;
            } else {
                textColor.a = 1 ;
            }
            break ;
        case FADE_STATE.FADE_OUT :
            currentTime += Time.deltaTime ;
            if ( currentTime > fadeOutTime ) {
                currentTime -= fadeOutTime ;
                fadeState = FADE_STATE.OUT ;
                textColor.a = 0 ;
            } else {
                textColor.a = 1 - currentTime / fadeOutTime ;
            }
            break ;
        case FADE_STATE.OUT :
            currentTime += Time.deltaTime ;
            if ( currentTime > outTime ) {
                currentTime -= outTime ;
                // OUT never changes state, so finish stays true and this phase repeats every
                // outTime.
                textColor.a = currentTime / fadeInTime ;
                finish = true ;
            } else {
                textColor.a = 0 ;
            }
            break ;
        default :
            break ;
        }
        // textColor is a copy of a struct, so it must be written back to the Text each frame for
        // changes to show.
        GetComponent<Text>().color =  textColor ;
    }
}
