/*
 * Asks for the user's school when none is stored: Start shows painel if PlayerPrefs "escola" is
 * empty or missing. ClickUpdate, when online, posts username and the typed school, and a nonzero
 * numeric reply stores the school locally and hides painel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DataUpdater : MonoBehaviour
{
    public GameObject painel;
    [SerializeField] private Text escola;

    void Start()
    {
        if (PlayerPrefs.GetString("escola").Equals(string.Empty))
        {
            painel.SetActive(true);

           
        }
        else
        {
            painel.SetActive(false);
        }
    }

    public void ClickUpdate(){
        if (StartScript.verificarConexaoComInternet())
        {
            StartCoroutine(UpdateEscola());
        }
    }
    IEnumerator UpdateEscola()
	{
		WWWForm form = new WWWForm();
        form.AddField("username", PlayerPrefs.GetString("username"));
        form.AddField("escola",escola.text);

		WWW dados = new WWW(dataWriter.urlUpdateEscola, form);

		yield return dados;

        print(dados.text);

        // A non-numeric reply parses as 0, so it is handled like a 0 reply: painel stays open and
        // nothing is stored.
        int.TryParse(dados.text, out int resultado);
        if(resultado == 0){
            print("erro");


        }
        else{
            PlayerPrefs.SetString("escola",escola.text);
            painel.SetActive(false);

        }

        


	}
   

}
