using UnityEngine;

public class returnbutton_etc : MonoBehaviour {
    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKey(KeyCode.Escape)) {
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("ETC", 0.2f);
            }
        }
    }
}
