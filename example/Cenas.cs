// Unity's part, done in code: the game's four scenes in build order, each object named after the field that
// points at it and carrying the game's scripts with their fields wired, as the editor and its serializer would.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

public static class Cenas
{
    /// <summary>
    /// Holds the current scene's GameManager object. Each builder assigns it before anything else,
    /// because Dialogo hands it to every CallDialogueBox it creates and would otherwise pass the
    /// previous scene's destroyed object.
    /// </summary>
    static GameObject gm;

    public static void Registar()
    {
        // The order of registration is the build index that SceneManager.LoadScene uses. Login is
        // 0, Menu 1, Jogo 2 and FimDoJogo 3, so the scene numbers the scripts load and the tests
        // check depend on this order.
        Motor.Registar("Login", Login);
        Motor.Registar("Menu", Menu);
        Motor.Registar("Jogo", Jogo);
        Motor.Registar("FimDoJogo", FimDoJogo);
    }

    /// <summary>
    /// With ativo false the object is hidden. Motor.Ativos skips inactive objects together with all
    /// their children, so their scripts get no Awake, Start or Update, and Program's commands
    /// cannot find them by name.
    /// </summary>
    static GameObject Obj(string nome, GameObject pai = null, bool ativo = true)
    {
        var objecto = new GameObject(nome);
        if (pai != null) objecto.transform.SetParent(pai.transform);
        objecto.SetActive(ativo);
        return objecto;
    }

    static T Com<T>(string nome, GameObject pai = null) where T : Component, new() => Obj(nome, pai).AddComponent<T>();

    static Text Texto(string nome, GameObject pai = null, string texto = "")
    {
        // With the default empty text the setter returns without printing, since a new Text
        // already holds "". A non-empty first value isn't printed either, because Motor suppresses
        // output while a scene builds.
        var t = Com<Text>(nome, pai);
        t.text = texto;
        return t;
    }

    static InputFieldConfig Campo(string nome)
    {
        var campo = Obj(nome);
        // The InputField goes on the same object as the config, so a script can reach it with
        // GetComponent<InputField>(). Program's type command also tries InputField before Text.
        campo.AddComponent<InputField>();
        return campo.AddComponent<InputFieldConfig>();
    }

    // Uma caixa de diálogo (escondida) com título e texto, aberta pelo CallDialogueBox do objecto "em", ou dela própria.
    static CallDialogueBox Dialogo(string nome, GameObject em = null)
    {
        // The box starts inactive and without a parent, so it and its title and text children stay
        // out of Motor.Ativos until something activates it.
        var caixa = Obj(nome, null, false);
        caixa.AddComponent<DialogBoxConfig>();
        // With em null the caller sits on the box itself, so a click reaches it only while the box
        // is visible. Given em, the caller sits on that object instead, as on btnCadastrar or
        // btnSair.
        var chamar = (em ?? caixa).AddComponent<CallDialogueBox>();
        chamar.caixaDialogoTestes = caixa;
        // Child names are built from the box's name: "erroLogin" gives "erroLoginTitulo" and
        // "erroLoginTexto", which keeps them apart for Program's name lookup.
        chamar.title = Texto(nome + "Titulo", caixa);
        chamar.text = Texto(nome + "Texto", caixa);
        chamar.GameManager = gm;
        return chamar;
    }

    // Um campo [SerializeField] privado, como o serializador de Unity o preenche.
    static void Privado(object script, string campo, object valor) =>
        script.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, valor);

    static void Login()
    {
        gm = Obj("GameManager");
        gm.AddComponent<StartScript>();
        var leitor = gm.AddComponent<dataReader>();
        var escritor = gm.AddComponent<dataWriter>();
        var botoes = gm.AddComponent<btnController>();
        var versao = gm.AddComponent<GameVersionManager>();

        botoes.animadorPanLogin = Com<Animator>("panLogin");
        botoes.animadorPanCadastro = Com<Animator>("panCadastro");
        // The reader and the writer get the very same hidden loading object.
        leitor.loadingScreen = escritor.loadingScreen = Obj("loading", null, false);

        leitor.username = Texto("username");
        // Privado finds only non-public instance fields. A misspelled name makes GetField return
        // null, SetValue then throws NullReferenceException, and the scene build stops.
        Privado(leitor, "senha", Campo("senha"));
        leitor.erroLogin = Dialogo("erroLogin").gameObject;
        // listaEscolas is a child of the hidden escolas object, so both stay unreachable until
        // escolas is activated.
        leitor.escolas = Obj("escolas", null, false);
        leitor.parent = Obj("listaEscolas", leitor.escolas);
        // Motor.Prefab takes the template out of the scene roots, so the template's own scripts
        // never run. Its escolaItem points at a Text on the same object.
        leitor.itemPrefab = Motor.Prefab(Obj("escolaItem"));
        leitor.itemPrefab.AddComponent<escolaItem>().texto = leitor.itemPrefab.AddComponent<Text>();

        Privado(escritor, "nome", Texto("nome"));
        Privado(escritor, "username", Texto("usernameCadastro"));
        Privado(escritor, "cell", Texto("cell"));
        Privado(escritor, "email", Texto("email"));
        escritor.escola = Texto("escola");
        Privado(escritor, "senha", Campo("senhaCadastro"));
        Privado(escritor, "confirmarSenha", Campo("confirmarSenha"));
        escritor.inputErrors = Dialogo("errosDeCadastro").gameObject;
        escritor.btnCadastrar = Com<Button>("btnCadastrar");
        // btnCadastrar ends up carrying a Button, a CallDialogueBox for cadastroConcluido and an
        // erroNoCadastro. Program's click runs the first component with a public method of the
        // given name, so method names decide which one a click reaches.
        Dialogo("cadastroConcluido", escritor.btnCadastrar.gameObject);
        var erro = escritor.btnCadastrar.gameObject.AddComponent<erroNoCadastro>();
        // This box keeps its own CallDialogueBox; the erroNoCadastro script reuses only its box,
        // title and text.
        var caixaDeErro = Dialogo("erroNoCadastro");
        erro.caixaDialogoTestes = caixaDeErro.gameObject;
        erro.titulo = caixaDeErro.title;
        erro.texto = caixaDeErro.text;

        versao.caixaDeTexto = Dialogo("versao").gameObject;
    }

    /// <summary>
    /// Makes one active object per package, with no field in the builder pointing at it. For
    /// example, Pacote("pacote2", 5, 100) gives valorDeTestes 5 and precoEmCS 100.
    /// </summary>
    static void Pacote(string nome, int testes, int precoEmCS)
    {
        var pacote = Com<ModelPreço>(nome);
        pacote.valorDeTestes = testes;
        pacote.precoEmCS = precoEmCS;
    }

    static void Menu()
    {
        gm = Obj("GameManager");
        var inicio = gm.AddComponent<StartScript>();
        var botoes = gm.AddComponent<btnController>();
        var loja = gm.AddComponent<controllerLoja>();
        var noticias = gm.AddComponent<ControllerNoticias>();
        var pontos = gm.AddComponent<ControllerPoint>();
        var actualizador = gm.AddComponent<DataUpdater>();
        gm.AddComponent<BannerManager>();
        gm.AddComponent<FileManager>();

        botoes.animadorPanMenu = Com<Animator>("panMenu");
        botoes.animadorPanTema = Com<Animator>("panTema");
        botoes.animadorPanConfig = Com<Animator>("panConfig");
        botoes.animadorPanLoja = Com<Animator>("panLoja");
        // One semTestes dialog is shared by btnController and StartScript.
        botoes.caixaDialogoTestes = inicio.caixaDialogoTestes = Dialogo("semTestes").gameObject;

        loja.animadorPaineis = Com<Animator>("paineisLoja");
        loja.animadorCreator = Obj("Criador", null, false).AddComponent<Animator>();
        loja.loading = Obj("loadingLoja", null, false);
        // There are two separate boxes, one per button layout, and the shop gets each box together
        // with its title and text.
        var umBotao = Dialogo("caixaComUmBotao");
        loja.caixaComUmBotao = umBotao.gameObject;
        loja.title1 = umBotao.title;
        loja.text1 = umBotao.text;
        var doisBotoes = Dialogo("caixaComDoisBotao");
        loja.caixaComDoisBotao = doisBotoes.gameObject;
        loja.title2 = doisBotoes.title;
        loja.text2 = doisBotoes.text;
        loja.cupponCode = Texto("cupponCode");
        loja.promotor = Texto("promotor");
        // codigo is an InputField config made by Campo, unlike cupponCode and promotor, which are
        // Texts.
        loja.codigo = Campo("codigo");
        Pacote("pacote1", 2, 50);
        Pacote("pacote2", 5, 100);
        Pacote("pacote3", 12, 200);

        noticias.loading = Obj("loadingNoticias", null, false);
        noticias.star = Obj("estrela", null, false);
        noticias.PanNoticias = Obj("PanNoticias", null, false);
        // listaNoticias lives under the hidden PanNoticias.
        noticias.parent = Obj("listaNoticias", noticias.PanNoticias);
        // The news template stays out of the scene. ModelNoticia's content child holds the text
        // and the RawImage, and Fitter gets the template itself as me and the text's object as
        // obj.
        noticias.prefab = Motor.Prefab(Obj("noticia"));
        var modelo = noticias.prefab.AddComponent<ModelNoticia>();
        modelo.content = Obj("conteudo", noticias.prefab);
        modelo.texto = Texto("textoNoticia", modelo.content);
        modelo.imagem = Com<RawImage>("imagemNoticia", modelo.content);
        var fitter = noticias.prefab.AddComponent<Fitter>();
        fitter.me = noticias.prefab;
        fitter.obj = modelo.texto.gameObject;

        pontos.teste = Texto("testes");
        pontos.cs = Texto("cs");
        pontos.username = Texto("username");

        actualizador.painel = Obj("painelEscola");
        Privado(actualizador, "escola", Texto("escola", actualizador.painel));

        Dialogo("sobre", Obj("Configuracoes"));

        // The theme label carries controlaTema. btnJogar carries a PrefabsController that reads
        // this label and the dificuldade Dropdown, whose value "type dificuldade N" sets.
        var tema = Texto("temaSelecionado", null, "Selecione um tema:");
        var controla = tema.gameObject.AddComponent<controlaTema>();
        controla.botaoJogar = Com<Button>("btnJogar");
        var escolha = controla.botaoJogar.gameObject.AddComponent<PrefabsController>();
        escolha.tema = tema;
        escolha.dificuldade = Com<Dropdown>("dificuldade");
        controla.start = gm;
        controla.dialog = Dialogo("selecioneTema").gameObject;

        // panTestesGuardados is active, so its TestesManager runs Start and lists the saved tests.
        var testes = Com<TestesManager>("panTestesGuardados");
        testes.caixaDeOpcoes = Dialogo("opcoesTeste").gameObject;
        testes.caixaDeOpcoes.AddComponent<JogarTesteSalvo>();
        testes.parent = Obj("listaTestes", testes.gameObject);
        // The saved-test template holds a Text, a ModelTesteSalvo pointing at that Text, and a
        // JogarTesteSalvo whose teste is the template object itself.
        testes.prefab = Motor.Prefab(Obj("testeGuardado"));
        testes.prefab.AddComponent<ModelTesteSalvo>().texto = testes.prefab.AddComponent<Text>();
        testes.prefab.AddComponent<JogarTesteSalvo>().teste = testes.prefab;
    }

    static void Jogo()
    {
        gm = Obj("GameManager");
        gm.AddComponent<StartScript>();
        var jogo = gm.AddComponent<ControladorDoJogo>();
        gm.AddComponent<BannerManager>();

        // Em Unity as questões são preenchidas no editor; aqui vêm de questoes.json, ao lado dos scripts.
        jogo.questoes = JsonSerializer.Deserialize<Questao[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "questoes.json")),
            new JsonSerializerOptions { IncludeFields = true });
        Privado(jogo, "questao", Texto("questao"));
        jogo.imagem = Com<Image>("imagem");
        // The loop runs i from 0 to 3, making botao1 to botao4, each with its own btnController
        // whose textoBotao is the child alternativa1 to alternativa4. The same four Text objects
        // fill ControladorDoJogo's private alternativa array, so both scripts work on the same
        // texts.
        var alternativas = new Text[4];
        for (int i = 0; i < alternativas.Length; i++)
        {
            var botao = Com<Button>("botao" + (i + 1)).gameObject;
            var controlador = botao.AddComponent<btnController>();
            controlador.GameManager = gm;
            controlador.animador = botao.AddComponent<Animator>();
            controlador.textoBotao = alternativas[i] = Texto("alternativa" + (i + 1), botao);
        }
        Privado(jogo, "alternativa", alternativas);
        jogo.txtAcertos = Texto("acertos");
        jogo.txtErros = Texto("erros");
        jogo.animadorCena = Com<Animator>("cena");
        // The game's panel starts hidden.
        jogo.painel = Obj("painel", null, false);
        jogo.time = Texto("tempo");

        Dialogo("sairDoTeste", Obj("btnSair"));

        var zoom = Com<imageControl>("btnZoom");
        // These sprites are bare objects told apart only by name.
        zoom.iconZoomIn = new Sprite { name = "zoomIn" };
        zoom.iconZoomOut = new Sprite { name = "zoomOut" };
        zoom.imagem = Com<Image>("iconeZoom").gameObject;
        // The zoom control's normal background is the same Image the game uses for the question
        // picture.
        zoom.normalBG = jogo.imagem;
        zoom.zoomBG = Com<Image>("imagemZoom");
        zoom.bgController = Com<Animator>("fundo");
        zoom.bgColorController = Com<Animator>("corDoFundo");
        zoom.blackScreenController = Com<Animator>("ecraPreto");
        // blackScreen is the object that carries the ecraPreto Animator.
        zoom.blackScreen = zoom.blackScreenController.gameObject;
    }

    static void FimDoJogo()
    {
        gm = Obj("GameManager");
        var inicio = gm.AddComponent<StartScript>();
        var fim = gm.AddComponent<controllerFimDoJogo>();
        var ficheiro = gm.AddComponent<FileManager>();
        gm.AddComponent<IntersticialManager>();
        // This btnController gets no fields wired in this scene.
        gm.AddComponent<btnController>();

        fim.tema = Texto("tema");
        fim.dificuldade = Texto("dificuldade");
        fim.numeroDeQuestoes = Texto("numeroDeQuestoes");
        fim.acertos = Texto("acertos");
        fim.erros = Texto("erros");
        fim.classificacao = Texto("classificacao");

        // The tests read interactable on this button to see that saving disabled it.
        ficheiro.botaoSalvar = Com<Button>("btnSalvar");
        ficheiro.nomeDoTeste = Texto("nomeDoTeste");
        ficheiro.inserirNome = Dialogo("inserirNome").gameObject;
        // A semTestes box is created again here because each scene builds its own objects.
        inicio.caixaDialogoTestes = Dialogo("semTestes").gameObject;
    }
}
