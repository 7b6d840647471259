/*
 * Drives one dialog object. Show1 fills its title and body texts, activates it and opens it
 * through its DialogBoxConfig. Closing calls Close and deactivates the object one second later in
 * a coroutine. The confirm button closes the dialog and then returns to the previous scene through
 * the StartScript on the assigned GameManager object.
 */
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;

public class CallDialogueBox : MonoBehaviour
{

    public GameObject caixaDialogoTestes;
    public GameObject GameManager;

    public Text title;
    public Text text;

    public void clickSobre(){
        caixaDialogoTestes.SetActive(true);
        caixaDialogoTestes.GetComponent<DialogBoxConfig>().Open();
    }

    /// <summary>
    /// Close runs on the still-active object, and wait1s deactivates it only after one second.
    /// </summary>
    public void clickFechar(){
        caixaDialogoTestes.GetComponent<DialogBoxConfig>().Close();
        StartCoroutine(wait1s());
    }

    System.Collections.IEnumerator wait1s(){
        yield return new WaitForSeconds(1f);
        caixaDialogoTestes.SetActive(false);
    }

    public void clickSim(){
        clickFechar();
        GameManager.GetComponent<StartScript>().anteriorCena();
    }

    /// <summary>
    /// The texts are set before the object is activated and opened, so the dialog appears with the
    /// new content.
    /// </summary>
    public void Show1(string titulo, string texto){
        title.text = titulo;
        text.text = texto;
        caixaDialogoTestes.SetActive(true);
        caixaDialogoTestes.GetComponent<DialogBoxConfig>().Open();
    }

    public void SobreDesenvolvedor(){
        Show1("Sobre Desenvolvedor", "Sendo a CalvoDor uma empresa composta por jovem que já passaram pela escola de condução, notamos que sentimos várias dificuldades em comum no decorrer do curso. E daí surgiu a ideia de criar um aplicativo em que os estudantes pudessem estudar o código de estrada resolvendo testes com questões relacionadas ao tema que eu desejarem aprender. E foi assim que surgiu este jogo.\n\nEste Quiz está em fase de desenvolvimento então não deixe de dar sua opinião e sua crítica no Play Store.\n\nVocê pode nos ajudar classificando o aplicativo na Play Store e partilhando com família, amigos e colegas.");
    }

    public void Contato(){
        Show1("Contate-nos", "Linha de Apoio Ao Usuário:\r\n+258800000000\r\nE-mail: suporte@quiz.example\r\n \r\n");
    }
}
