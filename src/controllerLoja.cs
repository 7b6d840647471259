/*
 * Runs the store screen. Panel buttons set the painelAtual integer on one Animator, and the
 * promoter panel opens and closes through the state integer of another. Tests are bought with the
 * "cs" balance kept in PlayerPrefs. Coupons and promoter codes are checked by coroutines that post
 * to addresses held by dataWriter and branch on the text the server returns. The downloading flag
 * and the loading object are shared by the coupon methods so that a click is ignored while a
 * request runs, and results appear in a one-button dialog.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using MaterialUI;
using System;

public class controllerLoja : MonoBehaviour
{
    [Header("Animadores")]
    public Animator animadorPaineis;
    public Animator animadorCreator;

    [Space(10f)]
    [Header("Caixas De Dialogo")]
    public GameObject loading;
    /// <summary>
    /// True while a coupon request is under way; clickBtnUsarCuppon ignores clicks while it is set.
    /// </summary>
    bool downloading;

    public GameObject caixaComUmBotao;
    public Text title1;
    public Text text1;

    public GameObject caixaComDoisBotao;
    public Text title2;
    public Text text2;

    [Space(10f)]
    [Header("Caixas De Texto")]
    public Text cupponCode;
    public Text promotor;
    public InputFieldConfig codigo;
    void Start()
    {

    }

    void Update()
    {
        
    }
    public void clickLojaCS()
    {
        animadorPaineis.SetInteger("painelAtual", 1);
    }

    public void clickLojaTestes()
    {
        animadorPaineis.SetInteger("painelAtual", 2);
    }

    public void clickUsarCuppon()
    {
        // The promoter label is refreshed before panel 3 is shown.
        mostrarPromotor();
        animadorPaineis.SetInteger("painelAtual", 3);
    }

    public void clickFechar()
    {
        animadorCreator.SetInteger("state", 0);
    }

    /// <summary>
    /// Reads the price and the number of tests from the ModelPreço on the clicked item. A balance
    /// equal to the price is enough: 100 cs buying a 30-cs pack of 5 leaves 70 cs and 5 more tests.
    /// Without a connection nothing changes.
    /// </summary>
    public void comprarTestes(GameObject compra)
    {

        if (StartScript.verificarConexaoComInternet())
        {
            int cs = PlayerPrefs.GetInt("cs");
            int t = PlayerPrefs.GetInt("testes");
            int precoEmCS = compra.GetComponent<ModelPreço>().precoEmCS;
            int valorEmTestes = compra.GetComponent<ModelPreço>().valorDeTestes;

            if (precoEmCS <= cs)
            {

                PlayerPrefs.SetInt("testes", t + valorEmTestes);
                PlayerPrefs.SetInt("cs", cs - precoEmCS);

                Show1("Sucesso", "Parabens, a sua compra foi realizada com sucesso, agora tem " + PlayerPrefs.GetInt("testes") + " testes para jogar");
            }
            else
            {
                Show1("Falha", "Desculpa, mas nao foi possivel efectuar a compra, você não tem cs's suficientes.Vá ao menu de compra de cs's para comprar.");
            }
        }
        else
        {
            Show1("Sem Internet", "Falha ao tentar conectar a internet. Para fazer comprar testes é necessario acessar a internet para registar a compra.");
        }

    }

    public void Show1(string titulo, string texto)
    {
        title1.text = titulo;
        text1.text = texto;
        caixaComUmBotao.SetActive(true);
        caixaComUmBotao.GetComponent<DialogBoxConfig>().Open();
    }

    public void Show2(string titulo, string texto)
    {
        title2.text = titulo;
        text2.text = texto;
        caixaComDoisBotao.SetActive(true);
        caixaComDoisBotao.GetComponent<DialogBoxConfig>().Open();
    }

    //usar_Cuppon
    public void clickBtnUsarCuppon()
    {
        // Each path that does not start the coroutine clears downloading and hides loading itself;
        // otherwise baixarValidacaoDoCuppon does this when it finishes.
        if (!downloading)
        {
            downloading = true;
            loading.SetActive(true);

            // Hyphens are removed from the displayed text itself, so "AB-CD-E" becomes "ABCDE",
            // which passes the five-character minimum.
            while (cupponCode.text.Contains("-"))
                cupponCode.text = cupponCode.text.Remove(cupponCode.text.IndexOf("-"), 1);

            switch (cupponCode.text)
            {
                case "": Show1("Falha", "Digite o codigo do cuppon na caixa de texto acima.");
                    downloading = false;
                    loading.SetActive(false);
                    break;
                default:
                    if (cupponCode.text.Length < 5)
                    {
                        Show1("Falha", "Codigo incompleto, Digite corectamente o codigo do cuppon.");
                        downloading = false;
                        loading.SetActive(false);
                    }
                    else if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        Show1("Sem Internet", "Falha ao tentar conectar. Verifique a sua internet");
                        downloading = false;
                        loading.SetActive(false);
                    }
                    else
                    {
                        StartCoroutine(baixarValidacaoDoCuppon());
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The reply decides the outcome: "0" means no such coupon, "2" means already used, and a reply
    /// starting with 1 carries the value after the bar. For example, "1|50" adds 50 to cs. Any
    /// other reply shows nothing and only resets the loading state.
    /// </summary>
    IEnumerator baixarValidacaoDoCuppon() //A CORROTINA para baixar a validacao do cuppon
    {
        WWWForm form = new WWWForm(); //var the is used to send data	

        form.AddField("cuppon", cupponCode.text);
        WWW dados = new WWW(dataWriter.urlVerifyCuppon, form);//despara a baixa dos dados
        yield return dados; //Going to the server for response

        string resultado = dados.text; //Guarda os dados recebidos
        int cupponValue = 0;
        switch (resultado)
        {
            case "0": Show1("Falha", "Desculpa, não encontramos nenhum cuppon com este codigo, verifique o código do cuppon.");
                break;
            case "2": Show1("Falha", "Desculpa, este cuppon ja foi usado.");
                break;
            default:
                if (resultado.IndexOf("1") == 0)
                {
                    cupponValue = int.Parse(resultado.Substring(resultado.IndexOf("|") + 1));

                    PlayerPrefs.SetInt("cs", PlayerPrefs.GetInt("cs") + cupponValue);

                    Show1("Sucesso", "Parabens, cuppon de " + cupponValue + "cs usado com sucesso, agora tem " + PlayerPrefs.GetInt("cs") + "cs na conta.");
                    // After crediting, the coupon's use is reported to the server and the user
                    // data update is started through the StartScript on GameManager.
                    StartCoroutine(actualizarEstadoDoCuppon());
                    StartCoroutine(GameObject.Find("GameManager").GetComponent<StartScript>().actualizarDadosDoUsuario());
                }
                break;
        }
        loading.SetActive(false);
        downloading = false;
    }

    /// <summary>
    /// Posts the coupon code, the stored playerID and today's date, formatted by the device's
    /// current culture; the reply is not read.
    /// </summary>
    IEnumerator actualizarEstadoDoCuppon() //A CORROTINA para actualizar o estado do cuppon
    {
        downloading = true;
        loading.SetActive(true);
        WWWForm form = new WWWForm(); //var the is used to send data	
        form.AddField("cuppon", cupponCode.text);
        form.AddField("idUser", PlayerPrefs.GetInt("playerID"));
        form.AddField("dataDeUso", DateTime.Now.Date.ToString());
        WWW dados = new WWW(dataWriter.urlUpdateCuppon, form);//despara a baixa dos dados
        yield return dados; //Going to the server for response
        downloading = false;
        loading.SetActive(false);
    }

    //comprar cs
    public void comprarCS(int valor)
    {
        // Shows the payment steps with valor inserted as the amount; no balance changes here.
        Show1("Como comprar CS - Via Mpesa", "1 - Enviar " + valor + ",00mt para o numero '800000000' de nome 'Fulano Exemplo' (Via Mpesa) \r\n 2 - Mandar uma mensagem para '800000000' com seu nome do mpesa, codigo da transação, nome de usuario no aplicativo e o valor de CS's que deseja \r\n3 - Vai receber uma mensagem com um codigo de cuppon, guarde esse codigo \r\n4 - Vá para tela 'Usar Cuppon', insira o codigo na caixa de texto e clique no botão 'Usar Cuppon' \r\n5 - Ao clicar o botão vc recebera os CS's no valor que comprou. \r\nNB: A Mensagem com o codigo do cuppon pode levar até 1h para ser enviada. Certifique se que está conectado a internet quando for usar o cuppon.");
    }
    //Apoiar criador
    public void ClickApoiarCriador()
    {
        StartCoroutine(VerificarPromotor());
    }
    public void ClickApoiar()
    {
        StartCoroutine(ValidarPromotor());
    }
    /// <summary>
    /// int.TryParse leaves resultado at 0 for a non-numeric reply, so anything but "1" shows the
    /// unavailable message; "1" activates the promoter panel and sets its state to 1.
    /// </summary>
    IEnumerator VerificarPromotor()
    {
        WWW dados = new WWW(dataWriter.urlVerifPromotor);//despara a baixa dos dados
        yield return dados; //Going to the server for response
        print(dados.text);
        int.TryParse(dados.text, out int resultado);//resultado que vem dados do servidor
        if (resultado == 1)
        {
            animadorCreator.gameObject.SetActive(true);
            animadorCreator.SetInteger("state", 1);
        }
        else
        {
            Show1("Serviço indisponível", "Desculpa. Ainda não existem promotores disponíveis!");
        }
    }

    /// <summary>
    /// A reply whose first character is 1 accepts the code, and the rest is stored as
    /// "codigoPromotor", so "1ABCD" stores "ABCD". The label is then refreshed and the panel
    /// closed.
    /// </summary>
    IEnumerator ValidarPromotor()
    {
        WWWForm form  = new WWWForm();
        form.AddField("codigoPromotor", codigo.GetComponent<InputField>().text);
        WWW dados = new WWW(dataWriter.urlValidPromotor , form);//despara a baixa dos dados
        yield return dados; //Going to the server for response

        string resultado = dados.text ;//Guarda os dados recebidos
        print(resultado.Substring(1));
        if (resultado[0] == '1')
        {

            PlayerPrefs.SetString("codigoPromotor", resultado.Substring(1));

            mostrarPromotor();
            Show1("Parabéns!", "Voce agora está apoiando o promotor de codigo: " + PlayerPrefs.GetString("codigoPromotor"));
            clickFechar();
        }
        else
        {
            Show1("Códogo Inválido", "Porfavor digite um código de promotor válido.");
        }

    }

    /// <summary>
    /// A stored code shorter than four characters, including an absent one, leaves the label text
    /// unchanged.
    /// </summary>
    public void mostrarPromotor()
    {
        if(PlayerPrefs.GetString("codigoPromotor").Length >= 4)
            promotor.text = "Promotor Apoiado: " + PlayerPrefs.GetString("codigoPromotor");
    }

}
