using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Cada teste é uma partida: o jogo arrancado como o exemplo o arranca, com PlayerPrefs e testes.txt novos, e o
// servidor (stubs/Servidor) no mesmo processo, numa porta livre, para onde a definição SERVIDOR leva os pedidos.
public abstract class Partida : IDisposable
{
    static readonly WebApplication servidor = IniciarServidor();
    static int jogadores;
    readonly StringWriter ecra = new StringWriter();

    static WebApplication IniciarServidor()
    {
        // Port 0 lets the system pick a free port.
        var app = Servidor.Criar(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=None" });
        app.Start();
        // This must come after Start, because only then does Urls hold the port that was actually
        // bound.
        Environment.SetEnvironmentVariable("SERVIDOR", app.Urls.First());
        return app;
    }

    protected static Estado estado => Servidor.estado;

    protected Partida()
    {
        // Each game gets a new empty folder, so PlayerPrefs and testes.txt start fresh; Dispose
        // deletes it.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Console.SetOut(ecra);
        // Touching the field makes sure the server has started and SERVIDOR is set before the game
        // starts and reads it.
        _ = servidor;
        Program.Arrancar();
    }

    public void Dispose() => Directory.Delete(Application.persistentDataPath, true);

    protected void Fazer(params string[] comandos)
    {
        foreach (var comando in comandos) Program.Executar(comando);
    }

    // O que o ecrã mostrou desde a última vez que se perguntou.
    protected string Ecra()
    {
        var visto = ecra.ToString();
        // Clearing after each read means the next call only sees new output.
        ecra.GetStringBuilder().Clear();
        return visto;
    }

    /// <summary>
    /// 11 is the length of "[animacao] ".
    /// </summary>
    protected string[] Animacoes() => Ecra().Split('\n').Where(l => l.StartsWith("[animacao] ")).Select(l => l.Substring(11)).ToArray();

    protected static string Texto(string objecto) => GameObject.Find(objecto).GetComponent<Text>().text;
    protected static bool Visivel(string objecto) => GameObject.Find(objecto) != null;
    protected static ControladorDoJogo Jogo => GameObject.Find("GameManager").GetComponent<ControladorDoJogo>();

    /// <summary>
    /// The server and this counter are shared by every test in the run, so each test registers a
    /// username that is not already taken.
    /// </summary>
    protected static string NovoJogador() => "jogador" + ++jogadores;

    protected void Registar(string username, string escola = "#1", string senha = "segredo1", string confirmacao = "segredo1", string email = null, string nome = null)
    {
        Fazer("type nome " + (nome ?? "Nome de " + username), "type usernameCadastro " + username, "type cell 84" + username,
            "type email " + (email ?? username + "@exemplo.co.mz"), "type senhaCadastro " + senha, "type confirmarSenha " + confirmacao);
        if (escola != null) Fazer("click GameManager ShowEscolas", "click GameManager UpdateEscolas", "click escolaItem" + escola + " ClickItem");
        Fazer("click GameManager verificarECadastrar");
    }

    // Regista-se e entra no Menu, com os 2 testes e os 100 CS que o registo dá.
    protected string Entrar(string escola = "#1")
    {
        var username = NovoJogador();
        Registar(username, escola);
        Fazer("type senha segredo1", "click GameManager verificarLogin");
        return username;
    }

    protected void EscolherTema(string tema = "Sinalização", int dificuldade = 2) =>
        Fazer("type temaSelecionado " + tema, "type dificuldade " + dificuldade, "click temaSelecionado proxima");

    // Carrega no botão da resposta certa, ou de uma errada.
    protected void Responder(bool certo)
    {
        // Empty alternatives are skipped; if no button fits, nothing is clicked.
        for (int i = 1; i <= 4; i++)
            if (Texto("alternativa" + i) != "" && (Texto("alternativa" + i) == Jogo.questaoAtual.resposta) == certo)
            {
                Fazer("click botao" + i + " OnClick");
                return;
            }
    }

    protected void Jogar(int acertos = 25)
    {
        // There are always 25 questions: the first `acertos` are answered right and the rest
        // wrong.
        for (int i = 0; i < 25; i++) Responder(i < acertos);
    }

    protected void Desistir() => Fazer("click btnSair clickSobre", "click btnSair clickSim");
}
