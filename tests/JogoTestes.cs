/*
 * Plays quizzes as a newly registered player through the Partida helpers. It checks that a game
 * spends one test, deals 25 distinct questions of the chosen theme and fills the answer buttons.
 * It also checks that the score and question ids are stored in PlayerPrefs and that play ends in
 * scene 3. Further tests cover the no-tests guard, image zoom, quit confirmation, adverts and
 * leaving the app.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JogoTestes : Partida
{
    [Fact]
    public void TesteAleatorioDoTemaEDificuldade()
    {
        Entrar();
        // Entrar leaves the player with 2 tests, so starting this game must bring testes down to
        // 1.
        EscolherTema("Sinalização", 1);
        Assert.Equal(1, PlayerPrefs.GetInt("testes"));
        Assert.Equal(25, Jogo.nrDeQuestoes);
        var vistas = new System.Collections.Generic.List<int>();
        for (int i = 0; i < 25; i++)
        {
            var q = Jogo.questaoAtual;
            vistas.Add(q.id);
            // Difficulty 1 was chosen, yet questions up to difficulty 2 are accepted.
            Assert.True(q.tema == "Sinalização" && q.dificuldade <= 2);
            for (int b = 1; b <= 4; b++)
            {
                var botao = GameObject.Find("botao" + b).GetComponent<Button>();
                // When a question has fewer than four alternatives, the surplus buttons must be
                // disabled and their text empty.
                Assert.Equal(b <= q.alternativas.Length, botao.interactable);
                Assert.True(b <= q.alternativas.Length ? q.alternativas.Contains(Texto("alternativa" + b)) : Texto("alternativa" + b) == "");
            }
            // Answers the first 10 questions correctly and the other 15 wrongly, which gives the
            // 10 and 15 checked at the end.
            Responder(i < 10);
        }
        Assert.Equal(25, vistas.Distinct().Count());
        // ultimoTeste holds the question ids in the order they were played, joined by '-'.
        Assert.Equal(vistas, PlayerPrefs.GetString("ultimoTeste").Split('-').Select(int.Parse));
        Assert.Equal((10, 15, 25, 3), (PlayerPrefs.GetInt("acertos"), PlayerPrefs.GetInt("erros"), PlayerPrefs.GetInt("nrDeQuestoes"), Motor.cenaActual));
    }

    [Fact]
    public void SemTestesNaoSeJoga()
    {
        Entrar();
        // Two games spend both registration tests, leaving 0.
        EscolherTema();
        Desistir();
        EscolherTema();
        Desistir();
        // Clears earlier output so that only what this click prints is checked below.
        Ecra();
        Fazer("click GameManager clickEscolherTema");
        Assert.True(Visivel("semTestes"));
        Assert.DoesNotContain("panTema", Ecra());
        // Forcing a theme anyway must keep scene 1 and leave testes at 0.
        EscolherTema();
        Assert.Equal((1, 0), (Motor.cenaActual, PlayerPrefs.GetInt("testes")));
    }

    [Fact]
    public void ZoomDaImagem()
    {
        Entrar();
        EscolherTema();
        Ecra();
        Fazer("click btnZoom clickZoom");
        // The first click zooms the background out and fades the black screen out, so ecraPreto is
        // gone.
        Assert.Equal(new[] { "fundo btnZoomOut", "ecraPreto btnFadeOut" }, Animacoes());
        Assert.Equal("zoomIn", GameObject.Find("iconeZoom").GetComponent<Image>().sprite.name);
        Assert.False(Visivel("ecraPreto"));
        Fazer("click btnZoom clickZoom");
        Assert.Equal(new[] { "fundo btnZoomIn", "ecraPreto btnFadeIn" }, Animacoes());
        Assert.Equal("zoomOut", GameObject.Find("iconeZoom").GetComponent<Image>().sprite.name);
        Assert.True(Visivel("ecraPreto"));
    }

    [Fact]
    public void SairDoTesteDepoisDeConfirmar()
    {
        Entrar();
        EscolherTema();
        // clickSobre only asks for confirmation; the scene changes only after clickSim.
        Fazer("click btnSair clickSobre");
        Assert.True(Visivel("sairDoTeste"));
        Assert.Equal(2, Motor.cenaActual);
        Fazer("click btnSair clickSim");
        Assert.Equal(1, Motor.cenaActual);
    }

    [Fact]
    public void AnunciosBannerEIntersticial()
    {
        Entrar();
        Assert.Contains("[anuncio] banner mostrado", Ecra());
        EscolherTema();
        Jogar();
        Assert.Contains("[anuncio] banner escondido", Ecra());
        // Ecra just cleared the output, so the interstitial must not appear within 14 seconds but
        // must appear by 16.
        Fazer("wait 14");
        Assert.DoesNotContain("intersticial", Ecra());
        Fazer("wait 2");
        Assert.Contains("[anuncio] intersticial mostrado", Ecra());
    }

    [Fact]
    public void SairDoJogo()
    {
        Fazer("click GameManager sair");
        Assert.True(Motor.terminado);
        var tempo = Motor.tempo;
        // Once the game has ended, waiting must not advance Motor.tempo.
        Fazer("wait 1");
        Assert.Equal(tempo, Motor.tempo);
    }
}
