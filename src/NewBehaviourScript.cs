/*
 * Builds the 24 collection grid entries from a prefab and renames their Text, Button and Image
 * parts textN, bN and nodeN so CatCollection can find them by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewBehaviourScript : MonoBehaviour
{

[SerializeField]
private RectTransform prefab;
// Use this for initialization
void Start ()
    {
        for (var i=0; i <= 23; i++) {
            var item = Instantiate (prefab);
            // Passing false keeps the prefab's local layout values instead of its world position.
            item.SetParent (transform, false);

            var text = item.GetComponentInChildren<Text> ();
            text.name = "text" + i;
            text.text = "にゃんこ:" + i;

            var b = item.GetComponentInChildren<Button> ();
            b.name = "b" + i;

            var img = item.GetComponentInChildren<Image> ();
            img.name = "node" + i;
        }
    }
}
