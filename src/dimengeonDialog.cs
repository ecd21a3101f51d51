using UnityEngine;

public class dimengeonDialog : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Dimengeon_OK () {
        SkillLvUp.Dimengeon () ;
    }

    public void cancel () {
        GameObject g = transform.parent.gameObject;
        Destroy(g.gameObject);
    }
}
