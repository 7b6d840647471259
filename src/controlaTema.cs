/*
 * Gates the start of a random-mode game on a chosen theme. While the attached Text still shows the
 * prompt, a dialog opens; otherwise theme and difficulty are saved, the mode is set and the next
 * scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;

public class controlaTema : MonoBehaviour
{
    public Button botaoJogar;

    public GameObject start;

    public GameObject dialog;


    void FixedUpdate()
    {
    }

    public void proxima(){
        if (GetComponent<Text>().text.Equals("Selecione um tema:")){
            dialog.SetActive(true);
            dialog.GetComponent<DialogBoxConfig>().Open();
        }
        else{
            botaoJogar.GetComponent<PrefabsController>().setTemaAndDificuldade();
            PlayerPrefs.SetString("ModoDeJogo", "Random");
            start.GetComponent<StartScript>().proximaCena();
        }
    }


}
