/*
 * Exercises the login and registration scene (scene 0) against the in-process server, whose estado
 * each test reads or edits directly. It covers field validation, user creation and duplicate
 * names, the school picker, login filling PlayerPrefs, network failures, panel switching and the
 * version notice. Edits to shared server state or environment are undone in finally blocks so
 * later tests see the usual data.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTestes : Partida
{
    [Theory]
    [InlineData("", "segredo1", "segredo1", "x@exemplo.co.mz", "Falha ao cadastrar, preencha todos campos.")]
    [InlineData("u", "segredo1", "segredo1", "exemplo.co.mz", "Digite Correctamente o email.")]
    [InlineData("u", "segredo1", "segredo2", "x@exemplo.co.mz", "O conteúdo do campo 'Senha' não corresponde ao conteudo do campo 'Confirmar senha'.")]
    [InlineData("u", "curta", "curta", "x@exemplo.co.mz", "A sua senha deve ter no mínimo 6 caracteres")]
    public void RegistoRecusaCamposErrados(string nome, string senha, string confirmacao, string email, string erro)
    {
        // A fresh numbered username keeps the lookups in estado.utilizadores apart from users made
        // by earlier tests.
        var username = NovoJogador();
        // escola is null, so no school is picked; each data row must fail with its own message
        // before anything is stored.
        Registar(username, null, senha, confirmacao, email, nome);
        Assert.Equal(erro, Texto("errosDeCadastroTexto"));
        Assert.DoesNotContain(estado.utilizadores, u => u.username == username);
    }

    [Fact]
    public void RegistoCriaOUtilizadorERecusaONomeRepetido()
    {
        var username = NovoJogador();
        Registar(username);
        Assert.True(Visivel("cadastroConcluido"));
        var novo = estado.utilizadores.Single(u => u.username == username);
        // A new user gets 2 tests, 100 CS and the school of item #1, which is estado.escolas[0].
        Assert.Equal((2, 100, estado.escolas[0]), (novo.nrTestes, novo.cs, novo.escola));
        // The new user receives the highest id on the server.
        Assert.Equal(estado.utilizadores.Max(u => u.id), novo.id);
        Assert.Equal(username, Texto("username"));

        // The other fields stay filled and only cell and email change, so the repeated username is
        // the only reason left to refuse.
        Fazer("type cell 999" + username, "type email outro@exemplo.co.mz", "click GameManager verificarECadastrar");
        Assert.Equal("Este nome de usuario não está disponivel", Texto("errosDeCadastroTexto"));
    }

    [Fact]
    public void EscolhaDaEscolaVemDoServidor()
    {
        Fazer("click GameManager ShowEscolas", "click GameManager UpdateEscolas");
        Assert.True(Visivel("escolas"));
        // The list shows the server's schools in the same order.
        Assert.Equal(estado.escolas, Motor.Ativos().Where(g => g.name == "escolaItem").Select(g => g.GetComponent<Text>().text));
        // Item #2 is the second school, estado.escolas[1]; choosing it closes the list.
        Fazer("click escolaItem#2 ClickItem");
        Assert.Equal(estado.escolas[1], Texto("escola"));
        Assert.False(Visivel("escolas"));
        // setEscolasFalse closes the list without choosing a school.
        Fazer("click GameManager ShowEscolas", "click GameManager setEscolasFalse");
        Assert.False(Visivel("escolas"));
    }

    [Fact]
    public void LoginGuardaOsDadosEVaiParaOMenu()
    {
        var username = NovoJogador();
        Registar(username, "#3");
        // A wrong password shows an error and keeps scene 0.
        Fazer("type senha errada1", "click GameManager verificarLogin");
        Assert.StartsWith("Falha ao tentar iniciar a sessão", Texto("erroLoginTexto"));
        Assert.Equal(0, Motor.cenaActual);

        Fazer("type senha segredo1", "click GameManager verificarLogin");
        Assert.Equal(1, Motor.cenaActual);
        var u = estado.utilizadores.Single(x => x.username == username);
        // A successful login copies the server user into PlayerPrefs and sets EstadoDaSessao to 1.
        Assert.Equal((u.id, username, "Nome de " + username, "84" + username, estado.escolas[2], 2, 100, 1),
            (PlayerPrefs.GetInt("playerID"), PlayerPrefs.GetString("username"), PlayerPrefs.GetString("nome"), PlayerPrefs.GetString("cell"),
             PlayerPrefs.GetString("escola"), PlayerPrefs.GetInt("testes"), PlayerPrefs.GetInt("cs"), PlayerPrefs.GetInt("EstadoDaSessao")));
    }

    [Fact]
    public void SemInternetNaoHaLogin()
    {
        // Without reachability the login stops at once with "Sem Internet" and hides the loading
        // indicator.
        Application.internetReachability = NetworkReachability.NotReachable;
        Fazer("click GameManager verificarLogin");
        Assert.Equal("Sem Internet", Texto("erroLoginTitulo"));
        Assert.False(Visivel("loading"));

        // Com rede mas sem resposta do servidor.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        var servidor = System.Environment.GetEnvironmentVariable("SERVIDOR");
        // Nothing answers on port 1 of the loopback address; the finally block restores the real
        // server address even if Fazer throws.
        System.Environment.SetEnvironmentVariable("SERVIDOR", "http://127.0.0.1:1");
        try { Fazer("type username jogador", "type senha segredo1", "click GameManager verificarLogin"); }
        finally { System.Environment.SetEnvironmentVariable("SERVIDOR", servidor); }
        // A request that fails gets the generic login title, and loading is hidden again.
        Assert.Equal("Iniciar Sessão", Texto("erroLoginTitulo"));
        Assert.False(Visivel("loading"));
    }

    [Fact]
    public void PaineisDeLoginERegistoTrocam()
    {
        // Clears earlier output so Animacoes returns only the two triggers sent to the login and
        // registration panels.
        Ecra();
        Fazer("click GameManager clickCadastrar");
        Assert.Equal(new[] { "panLogin telaCadastro", "panCadastro telaCadastro" }, Animacoes());
        Fazer("click GameManager clickBack");
        Assert.Equal(new[] { "panLogin telaLogin", "panCadastro telaLogin" }, Animacoes());
    }

    [Fact]
    public void VerificacaoDeVersao()
    {
        // With the default version list, the notice names 1.1 and the session state is not 2.
        Assert.Equal("Versão 1.1 Já Disponível", Texto("versaoTitulo"));
        Assert.NotEqual(2, PlayerPrefs.GetInt("EstadoDaSessao"));

        // Adds a mandatory 1.2 as the third entry and removes it by index, which assumes the list
        // had exactly two entries.
        estado.versoes.Add(("1.2", true));
        try { Program.Arrancar(); }
        finally { estado.versoes.RemoveAt(2); }
        // A mandatory version sets EstadoDaSessao to 2.
        Assert.Equal("Versão 1.2 Já Disponível (Obrigatória)", Texto("versaoTitulo"));
        Assert.Equal(2, PlayerPrefs.GetInt("EstadoDaSessao"));

        // Sem internet, lembra a versão obrigatória que já conhece.
        Application.internetReachability = NetworkReachability.NotReachable;
        // Offline, the notice can come only from what the previous start in this test learnt; the
        // expected title here differs from the online one by one character.
        Program.Arrancar();
        Assert.Equal("Versão 1.2 Já Disponível (Obrigatoria)", Texto("versaoTitulo"));
    }
}
