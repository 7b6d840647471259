using UnityEngine;
using UnityEngine.UI;

public class ModelTesteSalvo : MonoBehaviour
{
    public int id;
    public string questoes; // ids das questoes, como "3-17-5"
    public Text texto;
}
