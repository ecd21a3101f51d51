using UnityEngine;

public class LvUpAnimation : MonoBehaviour
{
    #region Void

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnAnimationFinish()
    {
        Destroy(this.gameObject);
    }

    #endregion Void
}
