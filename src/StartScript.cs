/*
 * Moves between scenes by build index, relative to the active scene. It checks whether the device
 * reports any internet reachability. It opens the game scene when the stored testes count is
 * positive, and otherwise shows a dialog. A coroutine posts the stored username, cs and testes
 * values to a server.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using MaterialUI;

public class StartScript : MonoBehaviour
{
    public GameObject caixaDialogoTestes;

    public void proximaCena()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void anteriorCena()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public static bool verificarConexaoComInternet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public void verificaTestes()
    {
        // Unity's PlayerPrefs.GetInt returns 0 for a missing key, so a first run with nothing
        // stored shows the dialog.
        if (PlayerPrefs.GetInt("testes") > 0)
        {
            SceneManager.LoadScene(2); //cena do jogo
        }
        else
        {
            caixaDialogoTestes.SetActive(true);
            caixaDialogoTestes.GetComponent<DialogBoxConfig>().Open();
        }
    }

    /// <summary>
    /// Must run through StartCoroutine; yield return dados suspends until the request completes, so
    /// print sees the response text.
    /// </summary>
    public IEnumerator actualizarDadosDoUsuario()
    {
        WWWForm form = new WWWForm();
        form.AddField("username", PlayerPrefs.GetString("username"));
        form.AddField("cs", PlayerPrefs.GetInt("cs"));
        form.AddField("nrTestes", PlayerPrefs.GetInt("testes"));

        WWW dados = new WWW(dataWriter.urlUpdateCsTestes, form);

        yield return dados;

        print(dados.text);
    }
}
