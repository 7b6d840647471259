/*
 * Refreshes three labels every physics step from the PlayerPrefs values testes, cs and username,
 * the last prefixed with '@'.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerPoint : MonoBehaviour
{

    public Text teste;
    public Text cs;
    public Text username;


    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        teste.text = PlayerPrefs.GetInt("testes").ToString();
        cs.text = PlayerPrefs.GetInt("cs").ToString();
        username.text = "@" + PlayerPrefs.GetString("username");
    }

}
