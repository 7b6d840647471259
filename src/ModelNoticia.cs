using UnityEngine;
using UnityEngine.UI;

public class ModelNoticia : MonoBehaviour
{
    public GameObject content;
    public Text texto;
    public RawImage imagem;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
