/*
 * Handles a saved-test entry: jogar stores the default game mode, the test's question ids and its
 * id in PlayerPrefs, then opens the options dialog. apagarTeste removes the line for the stored id
 * and refreshes the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class JogarTesteSalvo : MonoBehaviour
{
    public GameObject teste;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void jogar()
    {
        PlayerPrefs.SetString("ModoDeJogo", "Padrao");
        PlayerPrefs.SetString("idsQuestoes", teste.GetComponent<ModelTesteSalvo>().questoes);


        PlayerPrefs.SetInt("idPorApagar", teste.GetComponent<ModelTesteSalvo>().id);

        GameObject.Find("panTestesGuardados").GetComponent<TestesManager>().caixaDeOpcoes.GetComponent<CallDialogueBox>().clickSobre();
    }


    public void apagarTeste()
    {
        // Uses the id saved by the last jogar call, so jogar must run first.
        FileManager.RemoveLine(PlayerPrefs.GetInt("idPorApagar"));
        GameObject.Find("panTestesGuardados").GetComponent<TestesManager>().ListarTestes();

    }

}
