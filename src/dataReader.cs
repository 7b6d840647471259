/*
 * Handles login and the school list. verificarLogin shows the loading screen and, when online,
 * posts username and password; a "1" reply leads to baixarDadosDoUsuario, which copies the user's
 * fields into PlayerPrefs, sets EstadoDaSessao and calls proximaCena on the StartScript of the
 * same GameObject. Any other reply, including non-numeric text that TryParse turns into 0, shows
 * the login error dialog and hides loading. BaixarEscolas replaces the items under parent with one
 * itemPrefab per school name.
 */
using System.Collections;
using System.Collections.Generic;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

public class dataReader : MonoBehaviour
{

    public GameObject loadingScreen;

    public Text username;
    /// <summary>
    /// The password is read from the InputField component on the same object as this
    /// InputFieldConfig.
    /// </summary>
    [SerializeField] private InputFieldConfig senha;

    public GameObject erroLogin;

    [Header("Escolas")] 
    public GameObject escolas;
    public GameObject itemPrefab;
    public GameObject parent;


    IEnumerator baixarVerificacao()
    {
        WWWForm form = new WWWForm();
        form.AddField("username", username.text);
        form.AddField("senha",senha.GetComponent<InputField>().text);
        
        WWW dados = new WWW(dataWriter.urlVerifyLogin,form);
        yield return dados;
        
        
        print(dados.text);
        

        int.TryParse(dados.text, out int resultado);

        if (resultado == 1)
        {
            StartCoroutine(baixarDadosDoUsuario());
            print("nice");
        }
        else
        {
            erroLogin.GetComponent<CallDialogueBox>().Show1("Iniciar Sessão","Falha ao tentar iniciar a sessão, por favor verifique o seu nome de usuario ou password antes de tentar novamente.");
            print("bad");
            loadingScreen.SetActive(false);
        }
       
    }

    public void verificarLogin()
    {
        loadingScreen.SetActive(true);

        if (StartScript.verificarConexaoComInternet())
            StartCoroutine(baixarVerificacao());
        else
        {
            erroLogin.GetComponent<CallDialogueBox>().Show1("Sem Internet","Falha ao tentar conectar. Verifique a sua internet");
            loadingScreen.SetActive(false);

        }

    }

    IEnumerator baixarDadosDoUsuario()
    {

        WWWForm form = new WWWForm();
        form.AddField("username", username.text);
        WWW dados = new WWW(dataWriter.urlUserData, form);
        yield return dados;
        print(dados.text);

        // The reply is a '|'-separated list of "key:value" segments such as "nrTestes:3"; each
        // segment is tested against every key and unmatched segments are ignored.
        string[] informacoes = dados.text.Split('|');
        string value = string.Empty;

        foreach (string info in informacoes)
        {

            if (info.Contains("id:"))
            {
                // The id value is taken after "id:" itself, whereas the other keys take everything
                // after the first ':'.
                value = info.Substring(info.IndexOf("id:") + 3);
                PlayerPrefs.SetInt("playerID", int.Parse(value));

            }


            if (info.Contains("username:"))
            {
                value = info.Substring(info.IndexOf(":") + 1);
                PlayerPrefs.SetString("username", value);
            }

            if (info.Contains("nome:"))
            {
                value = info.Substring(info.IndexOf(":") + 1);
                PlayerPrefs.SetString("nome", value);
            }

         

            if (info.Contains("cell:"))
            {
                value = info.Substring(info.IndexOf(":") + 1);
                PlayerPrefs.SetString("cell", value);
            }

            if (info.Contains("email:"))
            {
                value = info.Substring(info.IndexOf(":") + 1);
                PlayerPrefs.SetString("email", value);
            }

            if(info.Contains("escola:"))
            {
                value = info.Substring(info.IndexOf(":") + 1);
                PlayerPrefs.SetString("escola",value);
            }


            if (info.Contains("nrTestes:"))
            {
                value = info.Substring(info.IndexOf(":") + 1);
                // As for playerID and cs, int.Parse throws on a non-numeric value, which ends the
                // coroutine before EstadoDaSessao is set and the scene changes.
                PlayerPrefs.SetInt("testes", int.Parse(value));
            }

            if (info.Contains("cs:"))
            {
                value = info.Substring(info.IndexOf(":") + 1);
                PlayerPrefs.SetInt("cs", int.Parse(value));


            }
 
        }

        // Set only after all segments are stored, just before the scene change.
        PlayerPrefs.SetInt("EstadoDaSessao", 1);
        gameObject.GetComponent<StartScript>().proximaCena();

    }

    public void ShowEscolas()
    {
        escolas.SetActive(true);
    }

    public void UpdateEscolas()
    {
        StartCoroutine(BaixarEscolas());
    }

    public IEnumerator BaixarEscolas()
    {
        WWW dados = new WWW(dataWriter.urlDownloadEscolas);

        yield return dados;


        // Names are '|'-separated; empty pieces, such as one after a trailing '|', are skipped
        // below.
        string[] escolas = dados.text.Split('|');

        // GetComponentInChildren finds parent's own Transform first, and iterating a Transform
        // yields its direct children, so this removes the previous list.
        foreach (Transform child in parent.GetComponentInChildren<Transform>())
        {
            Destroy(child.gameObject);
        }


        foreach (string escola in escolas)
        {
            if (!escola.Equals(string.Empty))
            {
                GameObject novaEscola = Instantiate(itemPrefab);
                novaEscola.transform.SetParent(parent.GetComponent<Transform>());
                // SetParent keeps the world transform by default, so scale and position are reset
                // to fit the layout.
                novaEscola.GetComponent<RectTransform>().localScale = Vector3.one;
                novaEscola.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

                novaEscola.GetComponent<escolaItem>().texto.text = escola;

            }
        }
    }

    public void setEscolasFalse(){
        escolas.SetActive(false);
    }



}
