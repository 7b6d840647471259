/*
 * Registers a new user and holds the server URLs the other scripts use. verificarECadastrar checks
 * connectivity and the form locally; when it passes, verificacaoEmPHP asks the server whether
 * username, email and phone are free, baixarUltimoID fetches the last id, cadastrar posts the full
 * record and baixar reads the reply. Each stage starts the next only on success, and each failure
 * shows a dialog, hiding loading once it is on. New users start with estado 1, nrTestes 2 and cs
 * 100.
 */
using System.Collections;
using System.Collections.Generic;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

public class dataWriter : MonoBehaviour
{
    /// <summary>
    /// Static fields initialise in textual order, so host must stay above the URLs built from it.
    /// </summary>
    public static string host = "https://app-server.example/app/";
    public static string urlSelect = host + "sqlSelect.php";
    public static string urlInsert = host + "sqlInsert.php";
    public static string urlVerifPromotor = host + "sqlVerificarPromotor.php";
    public static string urlValidPromotor = host + "sqlValidarPromotor.php";
    public static string urlVerifyLogin = host + "loginVerify.php";
    public static string urlVerifyCuppon = host + "cupponVerify.php";
    public static string urlUserData = host + "sqlUserData.php";
    public static string urlUpdateCuppon = host + "updateCuppon.php";
    public static string urlUpdateCsTestes = host + "urlUpdateCsTestes.php";
    public static string urlUltimoID = host + "ultimoID.php";
    public static string urlVerificaoPHP = host + "verificaoPHP.php";
    public static string urlNoticias = host + "noticias.php";
    public static string urlAppVersion = host + "appVersion.php";
    public static string urlDownloadEscolas = host + "downloadEscolas.php";
    public static string urlUpdateEscola = host + "updateEscola.php";



    public UnityEngine.UI.Button btnCadastrar;
    public GameObject inputErrors;
    public GameObject loadingScreen;

    [SerializeField] private Text nome;
    [SerializeField] private Text username;
    [SerializeField] private Text cell;
    [SerializeField] private Text email;

    public Text escola;

    [SerializeField] private InputFieldConfig senha;
    [SerializeField] private InputFieldConfig confirmarSenha;

    private int estado = 1;




    /// <summary>
    /// Overwritten by baixarUltimoID and then incremented in cadastrar, so the posted id is one
    /// above the server's last id.
    /// </summary>
    private int id = 0;
    private int nrTestes = 2;
    private int cs = 100;


    /// <summary>
    /// Captured when the component is created, so dataDeCriacao is that moment rather than the time
    /// of submission.
    /// </summary>
    System.DateTime dataAtual = System.DateTime.Now;



    private bool prontoParaCadastrar = false;

    public void verificarECadastrar()
    {
        //INICIO DA VERIFICAÇÃO DE CAMPOS

        if (StartScript.verificarConexaoComInternet())
        {
            // All five fields must be non-empty; escola is not checked here.
            if (!username.text.Equals(string.Empty) && !nome.text.Equals(string.Empty) && !cell.text.Equals(string.Empty) && !email.text.Equals(string.Empty) && !senha.GetComponent<InputField>().text.Equals(string.Empty))
            {

                if (verifEmailCaracters() && senha.GetComponent<InputField>().text.Equals(confirmarSenha.GetComponent<InputField>().text) && senha.GetComponent<InputField>().text.Length >= 6)
                {
                    StartCoroutine(verificacaoEmPHP());

                }
                else
                {
                    // Each failing rule calls Show1 in turn: with password "abc" and confirmation
                    // "abd" both the mismatch and the length message are requested.
                    if (verifEmailCaracters() == false)
                        inputErrors.GetComponent<CallDialogueBox>().Show1("Cadastro","Digite Correctamente o email.");

                    if (!senha.GetComponent<InputField>().text.Equals(confirmarSenha.GetComponent<InputField>().text))
                        inputErrors.GetComponent<CallDialogueBox>().Show1("Cadastro","O conteúdo do campo 'Senha' não corresponde ao conteudo do campo 'Confirmar senha'.");

                    if (senha.GetComponent<InputField>().text.Length < 6)
                        inputErrors.GetComponent<CallDialogueBox>().Show1("Cadastro","A sua senha deve ter no mínimo 6 caracteres");

                }
            }
            else
                inputErrors.GetComponent<CallDialogueBox>().Show1("Cadastro","Falha ao cadastrar, preencha todos campos.");
            //FIM DA VERIFICAÇÃO DE CAMPOS 
        }
        else{
             inputErrors.GetComponent<CallDialogueBox>().Show1("Sem Internet","Falha ao tentar conectar. Verifique a sua internet");

        }
        
    }

    public void cadastrar()
    {
        id++;

        WWWForm form = new WWWForm();
        form.AddField("username", username.text);
        form.AddField("nome", nome.text);
        form.AddField("cell", cell.text);
        form.AddField("email", email.text);
        form.AddField("escola",escola.text);
        form.AddField("senha", senha.GetComponent<InputField>().text);
        // Already incremented above: a server reply of 41 posts 42.
        form.AddField("id", id);
        form.AddField("estado", estado);
        form.AddField("dataDeCriacao", dataAtual.ToString());
        form.AddField("nrTestes", nrTestes);
        form.AddField("cs", cs);

        print("user=" + username.text + " nome=" + nome.text + " cell=" + cell.text + " escola=" + escola.text +  " email=" + email.text
                      + " id=" + id + " testes=" + nrTestes + " cs=" + cs + " estado=" + estado + " data:" + dataAtual.ToString());


        StartCoroutine(baixar(urlInsert,form));
    }

    IEnumerator baixar(string url, WWWForm form)
    {
        WWW dados = new WWW(url, form);

        yield return dados;

        // A non-numeric reply parses as 0 and counts as failure, like any value other than 1.
        int.TryParse(dados.text, out int retorno);


        if (retorno == 1)
        {
            print("nice");
            btnCadastrar.GetComponent<CallDialogueBox>().clickSobre();
            // Needs a GameObject named "GameManager" carrying dataReader; it pre-fills the login
            // username with the one just registered.
            GameObject.Find("GameManager").GetComponent<dataReader>().username.text = username.text;
        }
        else
        {
            print("bad");
            btnCadastrar.GetComponent<erroNoCadastro>().clickShow("Falha ao cadastrar");
        }
        
        loadingScreen.SetActive(false);
       
    }

    public bool verifEmailCaracters()
    {
        // The local shadows the field of the same name, which stays unchanged.
        bool prontoParaCadastrar = true;

        // Only checks that '@' and '.' both appear anywhere, in any order: "a@b" fails and "a.b@c"
        // passes.
        if (email.text.Contains("@") && email.text.Contains("."))
            prontoParaCadastrar = true;
        else
            prontoParaCadastrar = false;


        return prontoParaCadastrar;
    }

    IEnumerator verificacaoEmPHP()
    {

        loadingScreen.SetActive(true);

        WWWForm form = new WWWForm();
        form.AddField("username",username.text);
        form.AddField("email", email.text);
        form.AddField("cell", cell.text);

        WWW dados = new WWW(urlVerificaoPHP,form);

        yield return dados;

        // Segments are "key:Disponivel" or "key:Indisponivel"; the flags start false, so a missing
        // key or any other value counts as unavailable.
        string[] informacoes = dados.text.Split('|');
        string value = string.Empty;

        bool user = false;
        bool phone = false;
        bool mail = false;

        print(dados.text);

        foreach (string info in informacoes)
        {

            if (info.Contains("username:"))
            {
                value = info.Substring(info.IndexOf(":") + 1);
                if (value.Equals("Disponivel"))
                {
                    user = true;
                }
                else if (value.Equals("Indisponivel"))
                {
                    user = false;
                }
            }

            if (info.Contains("cell:"))
            {
                value = info.Substring(info.IndexOf(":") + 1);
                if (value.Equals("Disponivel"))
                {
                    phone = true;
                }
                else if (value.Equals("Indisponivel"))
                {
                    phone = false;
                }
            }

            if (info.Contains("email:"))
            {
                value = info.Substring(info.IndexOf(":") + 1);
                if (value.Equals("Disponivel"))
                {
                    mail = true;
                }
                else if (value.Equals("Indisponivel"))
                {
                    mail = false;
                }
            }
        }

        // Messages are chosen in order: username first, then one joint message when email and
        // phone are both taken, otherwise one message per taken field.
        if (!user)
        {
            inputErrors.GetComponent<CallDialogueBox>().Show1("Username indisponivel", "Este nome de usuario não está disponivel");
            loadingScreen.SetActive(false);

        }

        else if (!mail && !phone)
        {
            inputErrors.GetComponent<CallDialogueBox>().Show1("Email e Cell indisponivel", "Este email e número de telefone não estão estão disponiveis");
            loadingScreen.SetActive(false);
        }

        else
        {
            if (!mail)
            {
                inputErrors.GetComponent<CallDialogueBox>().Show1("Email indisponivel", "Este email não está disponivel");
                loadingScreen.SetActive(false);

            }

            if (!phone)
            {
                inputErrors.GetComponent<CallDialogueBox>().Show1("Cell indisponivel", "Este número de telefone não está disponivel");
                loadingScreen.SetActive(false);

            }

        }


        // Continues only when all three are free; every other path has already hidden the loading
        // screen.
        if (user && phone && mail)
        {
            print("All Good");
            StartCoroutine(baixarUltimoID());
        }
    }

    IEnumerator baixarUltimoID(){

        WWW dados = new WWW(urlUltimoID);
        yield return dados;
        print(dados.text);

        // TryParse writes straight into the id field; on failure it leaves 0 there and
        // registration stops.
        if (int.TryParse(dados.text, out id))
            cadastrar();
        else
        {
            btnCadastrar.GetComponent<erroNoCadastro>().clickShow("Falha ao cadastrar");
            loadingScreen.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {



    }
}
