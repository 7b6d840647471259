/*
 * Drives the main menu (scene 1) after Entrar has registered and logged in a player with 2 tests
 * and 100 CS. It checks the counters shown, panel navigation, starting a game, the shop and
 * coupons, promoters, news, saving the school and saved tests. Expectations are read from the
 * server's estado and from PlayerPrefs. Any list emptied for a case is restored in a finally
 * block.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTestes : Partida
{
    [Fact]
    public void MenuMostraTestesCsEUsername()
    {
        var username = Entrar();
        // The counters are shown as text, and the username with an '@' prefix.
        Assert.Equal(("2", "100", "@" + username), (Texto("testes"), Texto("cs"), Texto("username")));
    }

    [Fact]
    public void NavegacaoDoMenu()
    {
        Entrar();
        Ecra();
        // Each click sends one trigger to panMenu and one to the panel it opens or closes, in that
        // order.
        Fazer("click GameManager clickEscolherTema", "click GameManager clickBackTema", "click GameManager clickConfiguracoes",
            "click GameManager clickBackConfiguracoes", "click GameManager clickLoja", "click GameManager clickBackLoja");
        Assert.Equal(new[]
        {
            "panMenu btnEscolherTema", "panTema btnEscolherTema", "panMenu btnBackTema", "panTema btnBack",
            "panMenu btnEscolherTema", "panConfig btnConfig", "panMenu btnBackTema", "panConfig btnBack",
            "panMenu btnLoja", "panLoja btnLoja", "panMenu btnBackLoja", "panLoja btnBack",
        }, Animacoes());
    }

    [Fact]
    public void TemaEDificuldadeComecamOTeste()
    {
        Entrar();
        // Clicking next with no theme typed shows the selecioneTema warning and stays in scene 1.
        Fazer("click temaSelecionado proxima");
        Assert.True(Visivel("selecioneTema"));
        Assert.Equal(1, Motor.cenaActual);

        EscolherTema("Regras de Circulação", 3);
        Assert.Equal(2, Motor.cenaActual);
        // The chosen theme and difficulty are saved in PlayerPrefs, with the game mode "Random".
        Assert.Equal(("Regras de Circulação", 3, "Random"), (PlayerPrefs.GetString("tema"), PlayerPrefs.GetInt("dificuldade"), PlayerPrefs.GetString("ModoDeJogo")));

        // Um tema com menos de 25 questões dá um teste com as que tem.
        Desistir();
        // Giving up returns to the menu with one test still left; the test expects this theme to
        // hold only 3 questions, so the game has 3 rather than 25.
        EscolherTema("Estacionamento", 2);
        Assert.Equal(3, Jogo.nrDeQuestoes);
    }

    [Fact]
    public void LojaTrocaPaineisEVendeTestesPorCs()
    {
        Entrar();
        Ecra();
        Fazer("click GameManager clickLojaCS", "click GameManager clickLojaTestes", "click GameManager clickUsarCuppon");
        // The CS, tests and coupon buttons select shop panels 1, 2 and 3.
        Assert.Equal(new[] { "paineisLoja painelAtual=1", "paineisLoja painelAtual=2", "paineisLoja painelAtual=3" }, Animacoes());

        Fazer("click GameManager comprarTestes pacote1");
        // pacote1 turns 50 CS into 2 tests: 100 CS becomes 50 and 2 tests become 4.
        Assert.Equal(("Sucesso", 4, 50), (Texto("caixaComUmBotaoTitulo"), PlayerPrefs.GetInt("testes"), PlayerPrefs.GetInt("cs")));
        Fazer("click GameManager comprarTestes pacote2");
        // pacote2 is refused with 50 CS left, and neither counter changes.
        Assert.Equal(("Falha", 4, 50), (Texto("caixaComUmBotaoTitulo"), PlayerPrefs.GetInt("testes"), PlayerPrefs.GetInt("cs")));
    }

    [Fact]
    public void ComoComprarCs()
    {
        Entrar();
        Fazer("click GameManager comprarCS 250");
        Assert.StartsWith("Como comprar CS", Texto("caixaComUmBotaoTitulo"));
        // The amount is shown as "250,00mt".
        Assert.Contains("Enviar 250,00mt", Texto("caixaComUmBotaoTexto"));
    }

    [Fact]
    public void Cuppons()
    {
        var username = Entrar();
        // An empty code, a code that is too short and an unknown code each get their own message.
        Fazer("type cupponCode", "click GameManager clickBtnUsarCuppon");
        Assert.StartsWith("Digite o codigo", Texto("caixaComUmBotaoTexto"));
        Fazer("type cupponCode AB-CD", "click GameManager clickBtnUsarCuppon");
        Assert.StartsWith("Codigo incompleto", Texto("caixaComUmBotaoTexto"));
        Fazer("type cupponCode NAO-EXISTE", "click GameManager clickBtnUsarCuppon");
        Assert.Contains("não encontramos nenhum cuppon", Texto("caixaComUmBotaoTexto"));

        // The server key has no dashes, yet the code is typed with them; the test expects a match,
        // so dashes must not affect the lookup.
        estado.cuppons["MZ1234567"] = new Cuppon { valor = 200 };
        Fazer("type cupponCode MZ-123-4567", "click GameManager clickBtnUsarCuppon");
        Assert.Equal(300, PlayerPrefs.GetInt("cs"));
        var cuppon = estado.cuppons["MZ1234567"];
        // The coupon is marked as used and tied to this player; the server user gains the 200 CS
        // and keeps its 2 tests.
        Assert.Equal((true, PlayerPrefs.GetInt("playerID")), (cuppon.usado, cuppon.idUser));
        var u = estado.utilizadores.Single(x => x.username == username);
        Assert.Equal((300, 2), (u.cs, u.nrTestes));
        Assert.False(Visivel("loadingLoja"));

        // Reusing the same code, typed without dashes this time, is refused and leaves the CS at
        // 300.
        Fazer("type cupponCode MZ1234567", "click GameManager clickBtnUsarCuppon");
        Assert.Equal("Desculpa, este cuppon ja foi usado.", Texto("caixaComUmBotaoTexto"));
        Assert.Equal(300, PlayerPrefs.GetInt("cs"));
    }

    [Fact]
    public void ApoiarUmPromotor()
    {
        Entrar();
        var promotores = estado.promotores.ToList();
        estado.promotores.Clear();
        // With no promoters on the server, the service is reported as unavailable.
        try { Fazer("click GameManager ClickApoiarCriador"); }
        finally { estado.promotores.AddRange(promotores); }
        Assert.Equal("Serviço indisponível", Texto("caixaComUmBotaoTitulo"));

        Ecra();
        Fazer("click GameManager ClickApoiarCriador");
        // The Criador panel opens with animator state 1; a valid code closes it with state 0.
        Assert.Contains("[animacao] Criador state=1", Ecra());
        Fazer("type codigo ERRADO", "click GameManager ClickApoiar");
        Assert.Equal("Códogo Inválido", Texto("caixaComUmBotaoTitulo"));
        // promotores[0] is the first of the restored list, so it is a code the server knows.
        Fazer("type codigo " + promotores[0], "click GameManager ClickApoiar");
        Assert.Equal("Promotor Apoiado: " + promotores[0], Texto("promotor"));
        Assert.Contains("[animacao] Criador state=0", Ecra());
    }

    [Fact]
    public void Noticias()
    {
        Entrar();
        Fazer("click GameManager ShowNoticias");
        Assert.True(Visivel("PanNoticias") && Visivel("estrela"));
        Assert.Equal(estado.noticias.Select(n => n.texto), Motor.Ativos().Where(g => g.name == "textoNoticia").Select(g => g.GetComponent<Text>().text));
        // Each news image must have been loaded with non-empty texture bytes.
        Assert.All(Motor.Ativos().Where(g => g.name == "imagemNoticia"), g => Assert.NotEmpty(((Texture2D)g.GetComponent<RawImage>().texture).bytes));
        Assert.False(Visivel("loadingNoticias"));

        var noticias = estado.noticias.ToList();
        estado.noticias.Clear();
        // With no news on the server, an update leaves no news item and no loading indicator.
        try { Fazer("click GameManager updateNoticias"); }
        finally { estado.noticias.AddRange(noticias); }
        Assert.False(Visivel("noticia") || Visivel("loadingNoticias"));
        Fazer("click GameManager HideNoticias");
        Assert.False(Visivel("PanNoticias"));
    }

    [Fact]
    public void JogadorSemEscolaGuardaAEscola()
    {
        // With no school picked, the menu asks for one; ClickUpdate must save it both in
        // PlayerPrefs and on the server.
        var username = Entrar(null);
        Assert.True(Visivel("painelEscola"));
        Fazer("type escola " + estado.escolas[1], "click GameManager ClickUpdate");
        Assert.False(Visivel("painelEscola"));
        Assert.Equal(estado.escolas[1], PlayerPrefs.GetString("escola"));
        Assert.Equal(estado.escolas[1], estado.utilizadores.Single(u => u.username == username).escola);
    }

    [Fact]
    public void TestesGuardadosSaoListadosJogadosEApagados()
    {
        Entrar();
        // Raises the tests from 2 to 4 before the games below.
        Fazer("click GameManager comprarTestes pacote1");
        EscolherTema();
        Jogar();
        // Keeps the ids of the game just played so the saved test can be compared with them.
        var ids = PlayerPrefs.GetString("ultimoTeste");
        // Saves the last game under a name and starts it again; giving up then returns to the
        // menu, where the saved test is listed.
        Fazer("click GameManager GuardarTeste", "type nomeDoTeste O meu teste", "click GameManager Salvar", "click GameManager jogarNovamenteMesmoTeste");
        Desistir();
        Assert.Equal("O meu teste", Texto("testeGuardado"));

        Fazer("click testeGuardado jogar", "click GameManager verificaTestes");
        Assert.Equal(2, Motor.cenaActual);
        Jogar();
        // Playing the saved test must deal the same questions in the same order.
        Assert.Equal(ids, PlayerPrefs.GetString("ultimoTeste"));

        Program.Arrancar();
        // After a restart the player logs in again, then deletes the saved test, which must also
        // leave the file at FileManager.filePath with no lines.
        Fazer("type senha segredo1", "type username " + PlayerPrefs.GetString("username"), "click GameManager verificarLogin",
            "click testeGuardado jogar", "click opcoesTeste apagarTeste");
        Assert.False(Visivel("testeGuardado"));
        Assert.Empty(File.ReadAllLines(FileManager.filePath));
    }

    [Fact]
    public void SobreEContacto()
    {
        Entrar();
        Fazer("click Configuracoes SobreDesenvolvedor");
        Assert.True(Visivel("sobre"));
        Assert.Equal("Sobre Desenvolvedor", Texto("sobreTitulo"));
        Fazer("click Configuracoes clickFechar");
        Assert.False(Visivel("sobre"));
        Fazer("click Configuracoes Contato");
        // Contact uses the same panel as the developer screen, with only the title changed.
        Assert.Equal("Contate-nos", Texto("sobreTitulo"));
    }
}
