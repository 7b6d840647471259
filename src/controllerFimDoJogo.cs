/*
 * Fills the end-of-game screen from values saved in PlayerPrefs (theme, difficulty, question
 * count, hits and misses) and rates the hit count. jogarNovamenteMesmoTeste replays the last test
 * by copying its stored question ids back and calling StartScript on the GameManager object.
 */
using UnityEngine;
using UnityEngine.UI;

public class controllerFimDoJogo : MonoBehaviour
{
    public Text tema;
    public Text dificuldade;
    public Text numeroDeQuestoes;
    public Text acertos;
    public Text erros;
    public Text classificacao;

    void Start()
    {
        tema.text = "Tema:" + PlayerPrefs.GetString("tema");

        // 0 means balanced and 1 to 3 go from easy to hard; any other value leaves the label text
        // as it is set in the scene.
        switch (PlayerPrefs.GetInt("dificuldade"))
        {
            case 0:
                dificuldade.text = "Nivel de Dificuldade: Balanceado";
                break;
            case 1:
                dificuldade.text = "Nivel de Dificuldade: Facil";
                break;
            case 2:
                dificuldade.text = "Nivel de Dificuldade: Medio";
                break;
            case 3:
                dificuldade.text = "Nivel de Dificuldade: Dificil";
                break;
            default:
                break;
        }

        numeroDeQuestoes.text = "Numero de Questões:" + PlayerPrefs.GetInt("nrDeQuestoes");

        acertos.text = "Acertos: " + PlayerPrefs.GetInt("acertos");
        erros.text = "Erros: " + PlayerPrefs.GetInt("erros");
        classificacao.text = "Classificação: ";

        // The bands on hits are 0–9, 10–17, 18–21, 22–24 and exactly 25, so 20 hits reads "Bom!".
        // A count outside 0–25 leaves only the prefix.
        if (PlayerPrefs.GetInt("acertos") >= 0 && PlayerPrefs.GetInt("acertos") < 10){
            classificacao.text = classificacao.text + "Muito Mau!";
        }
        else if (PlayerPrefs.GetInt("acertos") >= 10 && PlayerPrefs.GetInt("acertos") <= 17){
            classificacao.text = classificacao.text + "Mau!";
        }
        else if (PlayerPrefs.GetInt("acertos") > 17 && PlayerPrefs.GetInt("acertos") < 22){
            classificacao.text = classificacao.text + "Bom!";
        }
        else if (PlayerPrefs.GetInt("acertos") >= 22 && PlayerPrefs.GetInt("acertos") < 25){
            classificacao.text = classificacao.text + "Muito Bom!";
        }
        else if (PlayerPrefs.GetInt("acertos") == 25){
            classificacao.text = classificacao.text + "Excelente!";
        }
        
    }

    public void jogarNovamenteMesmoTeste()
    {
        PlayerPrefs.SetString("ModoDeJogo", "Padrao");
        // Restores the last test's id list under idsQuestoes before verificaTestes runs, so these
        // two calls must stay in this order.
        PlayerPrefs.SetString("idsQuestoes", PlayerPrefs.GetString("ultimoTeste"));
        GameObject.Find("GameManager").GetComponent<StartScript>().verificaTestes();
    }


}
