using UnityEngine;

public class dimengeonDialog : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Dimengeon_OK () {
        PlayerPrefs.SetInt("dimengeonMove", 1);
        General.Dimengeion ++ ;
        Debug.Log ("dimengeon->" + General.Dimengeion);
        PlayerPrefs.SetInt ("Dimengeion", General.Dimengeion) ;
        PlayerPrefs.Save () ;
        FadeManager.Instance.LoadLevel ("Loading", 0.5f) ;
    }

    public void cancel () {
        GameObject g = transform.parent.gameObject;
        Destroy(g.gameObject);
    }
}
