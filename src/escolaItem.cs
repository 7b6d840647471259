/*
 * When clicked, copies this item's text into dataWriter's school field on GameManager and hides
 * dataReader's school list.
 */
using UnityEngine;
using UnityEngine.UI;

public class escolaItem : MonoBehaviour
{
    public Text texto;
    // Use this for initialization
    void Start()
    {

    }

    public void ClickItem()
    {
        GameObject.Find("GameManager").GetComponent<dataWriter>().escola.text = texto.text;
        GameObject.Find("GameManager").GetComponent<dataReader>().escolas.SetActive(false);

    }
}
