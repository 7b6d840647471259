/*
 * Handles button presses in the quiz and menu scenes. Answer buttons compare their label with the
 * current question held by ControladorDoJogo, update its hit or miss counter and label, and start
 * its move to the next question. The menu and login methods fire paired Animator triggers so that
 * one panel leaves as another enters.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class btnController : MonoBehaviour
{
    [Header("Verificacao de Resposta")]
    public GameObject GameManager;
    public Text textoBotao;
    public Animator animador;
    private Questao questaoAtual;

    [Space(10f)]
    [Header("Painel Login")]
    public Animator animadorPanLogin;
    public Animator animadorPanCadastro;

    [Space(10f)]
    [Header("Painel Menu")]
    public Animator animadorPanMenu;
    public Animator animadorPanTema;
    public Animator animadorPanConfig;
    public Animator animadorPanLoja;

    public GameObject caixaDialogoTestes;

    [Space(10f)]
    [Header("Botao")]
    public GameObject botao;

    public void OnClick(){
        // botaoClicado acts as a lock so that only the first click on a question is scored; it is
        // set true after the check even when the click was ignored.
        if (!GameManager.GetComponent<ControladorDoJogo>().botaoClicado){
            questaoAtual = GameManager.GetComponent<ControladorDoJogo>().questaoAtual;

            // This is an exact, case-sensitive string match, so "Lisboa" against a stored "lisboa"
            // counts as a miss.
            if (textoBotao.text.Equals(questaoAtual.resposta)){
                StartCoroutine(TransicaoDoBotao("btnAcertou"));
                GameManager.GetComponent<ControladorDoJogo>().acertos++;
                GameManager.GetComponent<ControladorDoJogo>().txtAcertos.text = GameManager.GetComponent<ControladorDoJogo>().acertos.ToString();
            }
            else{
                StartCoroutine(TransicaoDoBotao("btnErrou"));
                GameManager.GetComponent<ControladorDoJogo>().erros++;
                GameManager.GetComponent<ControladorDoJogo>().txtErros.text = GameManager.GetComponent<ControladorDoJogo>().erros.ToString();
            }
            // The next-question coroutine runs on this button's MonoBehaviour, so deactivating
            // this object would stop it.
            StartCoroutine(GameManager.GetComponent<ControladorDoJogo>().TransicaoParaProximaQuestao());
        }
        GameManager.GetComponent<ControladorDoJogo>().botaoClicado = true;
    }

    /// <summary>
    /// Fires the animation trigger. The one-second wait delays nothing else, because OnClick does
    /// not wait on this coroutine.
    /// </summary>
    private IEnumerator TransicaoDoBotao(string trigger)
    {
        animador.SetTrigger(trigger);
        yield return new WaitForSeconds(1f);
    }

    public void proximaCena()
    {

        // Loads the scene after the active one in build order, so index 2 goes to 3.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void sair(){
        Application.Quit();
    }

    public void clickCadastrar(){

        animadorPanLogin.SetTrigger("telaCadastro");
        animadorPanCadastro.SetTrigger("telaCadastro");
    }
    public void clickBack(){
        animadorPanLogin.SetTrigger("telaLogin");
        animadorPanCadastro.SetTrigger("telaLogin");
    }

    public void setActive(bool status)
    {
        botao.SetActive(status);
    }

    public void clickEscolherTema(){    
        // GetInt returns 0 for a missing key too, so with no stored "testes" value the dialog
        // opens instead of the theme panel.
        if(PlayerPrefs.GetInt("testes") == 0)
        {
            caixaDialogoTestes.SetActive(true);
            caixaDialogoTestes.GetComponent<MaterialUI.DialogBoxConfig>().Open();
        }
        else{
            animadorPanMenu.SetTrigger("btnEscolherTema");
            animadorPanTema.SetTrigger("btnEscolherTema");
        }
    }
    public void clickBackTema(){
        animadorPanMenu.SetTrigger("btnBackTema");
        animadorPanTema.SetTrigger("btnBack");
    }

    public void clickConfiguracoes(){
        // Reuses the menu's theme-out trigger for the config panel; clickBackConfiguracoes pairs
        // it with btnBackTema.
        animadorPanMenu.SetTrigger("btnEscolherTema");
        animadorPanConfig.SetTrigger("btnConfig");
    }

    public void clickBackConfiguracoes(){
        animadorPanMenu.SetTrigger("btnBackTema");
        animadorPanConfig.SetTrigger("btnBack");
    }

    public void clickLoja(){
        animadorPanMenu.SetTrigger("btnLoja");
        animadorPanLoja.SetTrigger("btnLoja");
    }
    public void clickBackLoja(){
        animadorPanMenu.SetTrigger("btnBackLoja");
        animadorPanLoja.SetTrigger("btnBack");
    }
}
