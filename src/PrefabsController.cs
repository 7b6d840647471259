/*
 * Stores the theme shown in a Text and the difficulty dropdown's index in PlayerPrefs, under the
 * keys tema and dificuldade.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefabsController : MonoBehaviour
{
    public Text tema;
    public Dropdown dificuldade; // 0 Balanceado, 1 Facil, 2 Medio, 3 Dificil

    public void setTemaAndDificuldade()
    {
        PlayerPrefs.SetString("tema", tema.text);
        PlayerPrefs.SetInt("dificuldade", dificuldade.value);
    }
}
