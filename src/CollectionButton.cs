using UnityEngine;

public class CollectionButton : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Only logs; the object name tells which button fired.
    /// </summary>
    public void OnClick ()
    {
        Debug.Log ("Button click!" + this.gameObject.name);
    }
}
