/*
 * On start, sets me's RectTransform height to obj's height and its width delta to -10.
 */
using UnityEngine;

public class Fitter : MonoBehaviour
{
    public GameObject me;
    public GameObject obj;

    // Use this for initialization
    void Start()
    {
        me.GetComponent<RectTransform>().sizeDelta = new Vector2(-10, obj.GetComponent<RectTransform>().rect.height);

    }


}
