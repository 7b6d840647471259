/*
 * Plays whole games through Partida's helpers and checks the end screen: the rating for a score,
 * replaying the last test, and saving one test only once.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FimDoJogoTestes : Partida
{
    /// <summary>
    /// Each case plays 25 questions of "Regras de Circulação" at level 3, which shows as "Dificil".
    /// 18 hits gives 7 errors and "Bom!", while 9 and 10 fall on either side of "Muito Mau!" and
    /// "Mau!".
    /// </summary>
    [Theory]
    [InlineData(9, "Muito Mau!")]
    [InlineData(10, "Mau!")]
    [InlineData(18, "Bom!")]
    [InlineData(22, "Muito Bom!")]
    [InlineData(25, "Excelente!")]
    public void Resultados(int acertos, string classificacao)
    {
        Entrar();
        EscolherTema("Regras de Circulação", 3);
        Jogar(acertos);
        Assert.Equal(new[] { "Tema:Regras de Circulação", "Nivel de Dificuldade: Dificil", "Numero de Questões:25", "Acertos: " + acertos, "Erros: " + (25 - acertos), "Classificação: " + classificacao },
            new[] { Texto("tema"), Texto("dificuldade"), Texto("numeroDeQuestoes"), Texto("acertos"), Texto("erros"), Texto("classificacao") });
    }

    [Fact]
    public void JogarOMesmoTesteDeNovo()
    {
        Entrar();
        EscolherTema();
        Jogar();
        var ids = PlayerPrefs.GetString("ultimoTeste");
        Fazer("click GameManager jogarNovamenteMesmoTeste");
        // The first replay loads scene 2 with "testes" at 0 and starts at the first saved id. The
        // second replay, with no tests left, stays in scene 3 and opens semTestes.
        Assert.Equal((2, 0), (Motor.cenaActual, PlayerPrefs.GetInt("testes")));
        Assert.Equal(ids.Split('-')[0], Jogo.questaoAtual.id.ToString());
        Jogar();
        Assert.Equal(ids, PlayerPrefs.GetString("ultimoTeste"));

        Fazer("click GameManager jogarNovamenteMesmoTeste");
        Assert.Equal(3, Motor.cenaActual);
        Assert.True(Visivel("semTestes"));
    }

    [Fact]
    public void GuardarOTesteUmaSoVez()
    {
        Entrar();
        EscolherTema();
        Jogar();
        Fazer("click GameManager GuardarTeste");
        Assert.True(Visivel("inserirNome"));
        Fazer("type nomeDoTeste Sinais 1", "click GameManager Salvar");
        Assert.False(GameObject.Find("btnSalvar").GetComponent<Button>().interactable);
        // The save writes one line with id 1, the typed name and "|" plus the played ids. After a
        // replay of the same test, GuardarTeste opens no dialog and the file still holds one line.
        var linha = Assert.Single(File.ReadAllLines(FileManager.filePath));
        Assert.StartsWith("id:1+nome:Sinais 1+tema:Sinalização+dificuldade:2+data:", linha);
        Assert.EndsWith("|" + PlayerPrefs.GetString("ultimoTeste"), linha);

        Fazer("click inserirNome clickFechar", "click GameManager jogarNovamenteMesmoTeste");
        Jogar();
        Fazer("click GameManager GuardarTeste");
        Assert.False(Visivel("inserirNome"));
        Assert.False(GameObject.Find("btnSalvar").GetComponent<Button>().interactable);
        Assert.Single(File.ReadAllLines(FileManager.filePath));
    }
}
