/*
 * Runs one quiz session in the scene. Start spends one unit of the stored "testes" counter, or
 * leaves for the previous scene when it is zero. It then builds the question list either from
 * saved hyphen-separated ids or by random selection filtered by theme and difficulty.
 * GerarQuestaoAleatoria shows one question at a time from questoesNaoRespondidas, and
 * TransicaoParaProximaQuestao removes the answered one, waits and shows the next. When the list is
 * empty, the scores, the question count and the ids shown are written to PlayerPrefs and the next
 * scene loads, while Update keeps a minutes:seconds clock running.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ControladorDoJogo : MonoBehaviour
{  
    [Header("Jogo")]
    public Questao[] questoes; 
    [Space(50f)]
    public Image imagem;
    /// <summary>
    /// Size of the built list, set when the test is built; it stays the same while
    /// questoesNaoRespondidas shrinks.
    /// </summary>
    public int nrDeQuestoes;
    
    /// <summary>
    /// Questions still to be shown; questaoAtual is taken from here and removed once answered, and
    /// an empty list ends the test.
    /// </summary>
    public List<Questao> questoesNaoRespondidas;
    public Questao questaoAtual;

    public int dificuldade;
    public string tema;
    // Verificacao de Resposta
    // Pergunta

    //texto da questao
    [SerializeField]
    private Text questao;

    // restringe botao enquanto nao for clicado ou resposta validada
    public bool botaoClicado = false;
    // Alternativas
    [SerializeField]
    private Text[] alternativa;

    // Estado da pergunta
    public Text txtErros;
    public Text txtAcertos;
    public int erros;
    public int acertos;

    [Space(10f)]
    [Header("Cena")]
    public Animator animadorCena;
    public GameObject painel;
    // Script do tempo
    public Text time;
    /// <summary>
    /// Elapsed time kept by Update; segundos runs from 0 up to the rollover and then adds one to
    /// minutos.
    /// </summary>
    private float minutos;
    private float segundos;
    [SerializeField]
    private float tempoDeTransicao = 1f;

    /// <summary>
    /// Ids of the questions shown so far, joined with hyphens in display order, e.g. "4-9-2"; saved
    /// as "ultimoTeste" when the test ends.
    /// </summary>
    private string idsDoTesteActual = string.Empty; //board dos ids

    void Start(){
        // Ids must be assigned before RecriarTeste, which uses them as 1-based indexes into
        // questoes.
        atribuirIDs();

        // A zero counter means no tests are left, so the session does not start; otherwise one
        // test is consumed and the game count rises by one.
        if (PlayerPrefs.GetInt("testes") == 0)
            GetComponent<StartScript>().anteriorCena();
        else{
            //'Heart' manager
            PlayerPrefs.SetInt("testes", PlayerPrefs.GetInt("testes") - 1);
            PlayerPrefs.SetInt("numeroDeJogos", PlayerPrefs.GetInt("numeroDeJogos") + 1);
            time.text = "00:00";

            txtAcertos.text = acertos.ToString();
            txtErros.text = erros.ToString();

            painel.SetActive(true);
            // The panel is shown on entry and hidden by DesablePan one second later.
            StartCoroutine(DesablePan());

            // For any mode string other than these two, neither builder runs and
            // questoesNaoRespondidas keeps whatever it held before Start.
            switch (PlayerPrefs.GetString("ModoDeJogo"))
            {
                case "Padrao":
                    RecriarTeste();
                    break;
                case "Random":
                    GerarTeste();
                    break;
            }
            GerarQuestaoAleatoria();
        }
    }

    //gerar teste
    private void GerarTeste(){
        // Picks up to 25 questions without repetition, because each draw takes a random index from
        // a pool and removes that entry. Difficulty 0 draws from every question of the theme, with
        // "Geral" meaning all themes. Any other difficulty draws from that exact level first and,
        // once it is exhausted, from a fallback level. The test has fewer than 25 questions when
        // the pools hold fewer.
        dificuldade = PlayerPrefs.GetInt("dificuldade");
        tema = PlayerPrefs.GetString("tema");
        List<Questao> questoesSelecionadas = new List<Questao>();

        List<Questao> questoesEscolhidas = questoes.ToList();
        List<Questao> questoesEscolhidasSemTemasNaoSelecionados = new List<Questao>();

        List<Questao> questoesEscolhidasComDificuldadeSelecionada = new List<Questao>();
        List<Questao> questoesEscolhidasComDificuldadeSelecionadaSemTemasNaoSelecionados = new List<Questao>();
        int indice = 0;
        //Gerando as questões por tema escolhido pelo usuario
        if (dificuldade == 0){//Nível de dificuldade equilibrado

            if (tema.Equals("Geral")){//Geral
                for (int i = 0; i < 25; i++)
                {
                    if (questoesEscolhidas.Count > 0)
                    {
                        // Random.Range with int arguments excludes the maximum, so indice is
                        // always a valid position in the pool.
                        indice = Random.Range(0, questoesEscolhidas.Count);
                        questoesSelecionadas.Add(questoesEscolhidas.ElementAt(indice));
                        questoesEscolhidas.RemoveAt(indice);
                    }
                }
            }else{//Tema selecionado pelo usuario
                foreach (var q in questoesEscolhidas)
                    if (q.tema.Equals(tema))
                        questoesEscolhidasSemTemasNaoSelecionados.Add(q);

                for (int i = 0; i < 25; i++)
                {
                    if (questoesEscolhidasSemTemasNaoSelecionados.Count > 0)
                    {
                        indice = Random.Range(0, questoesEscolhidasSemTemasNaoSelecionados.Count);
                        questoesSelecionadas.Add(questoesEscolhidasSemTemasNaoSelecionados.ElementAt(indice));
                        questoesEscolhidasSemTemasNaoSelecionados.RemoveAt(indice);
                    }
                }
            }
        }
        else{//Gerando questões por dificuldade ou tema e dificuldade
             //Tema geral e Nivel de dificuldade
            if (tema.Equals("Geral")){

                foreach (var q in questoesEscolhidas)
                    if (q.dificuldade == dificuldade)
                        questoesEscolhidasComDificuldadeSelecionada.Add(q);

                // Fallback level once the chosen level runs out: 1 and 3 fall back to 2, and 2
                // falls back to 3; other values leave 0. Example: difficulty 1 with 10 level-1
                // questions gives those 10, then up to 15 of level 2.
                int dificuldadeComMenos = 0;
                switch (dificuldade){
                    case 1:
                        dificuldadeComMenos = 2;
                        break;
                    case 2:
                        dificuldadeComMenos = 3;
                        break;
                    case 3:
                        dificuldadeComMenos = 2;
                        break;
                }
                List<Questao> questoesEscolhidasComDificuldadeComMenos = new List<Questao>();
                foreach (var q in questoesEscolhidas)
                    if (q.dificuldade == dificuldadeComMenos)
                        questoesEscolhidasComDificuldadeComMenos.Add(q);


                for (int i = 0; i < 25; i++)
                {
                    if (questoesEscolhidasComDificuldadeSelecionada.Count > 0)
                    {
                        indice = Random.Range(0, questoesEscolhidasComDificuldadeSelecionada.Count);
                        questoesSelecionadas.Add(questoesEscolhidasComDificuldadeSelecionada.ElementAt(indice));
                        questoesEscolhidasComDificuldadeSelecionada.RemoveAt(indice);
                    }else if (questoesEscolhidasComDificuldadeComMenos.Count > 0){
                        indice = Random.Range(0, questoesEscolhidasComDificuldadeComMenos.Count);
                        questoesSelecionadas.Add(questoesEscolhidasComDificuldadeComMenos.ElementAt(indice));
                        questoesEscolhidasComDificuldadeComMenos.RemoveAt(indice);
                    }
                }
            }//tema selecionado e nivel de dificuldade selecionado
            else{

                // Same selection as the "Geral" branch, but both pools also require the question's
                // theme to equal tema.
                foreach (var q in questoesEscolhidas)
                    if (q.tema.Equals(tema) && q.dificuldade == dificuldade)
                        questoesEscolhidasComDificuldadeSelecionadaSemTemasNaoSelecionados.Add(q);

                int dificuldadeComMenos = 0;
                switch (dificuldade)
                {
                    case 1:
                        dificuldadeComMenos = 2;
                        break;
                    case 2:
                        dificuldadeComMenos = 3;
                        break;
                    case 3:
                        dificuldadeComMenos = 2;
                        break;
                }

                List<Questao> questoesEscolhidasComDificuldadeComMenosSemTemasNaoSelecionados = new List<Questao>();
                foreach (var q in questoesEscolhidas)
                    if (q.tema.Equals(tema) && q.dificuldade == dificuldadeComMenos)
                        questoesEscolhidasComDificuldadeComMenosSemTemasNaoSelecionados.Add(q);

                for (int i = 0; i < 25; i++)
                {
                    if (questoesEscolhidasComDificuldadeSelecionadaSemTemasNaoSelecionados.Count > 0)
                    {
                        indice = Random.Range(0, questoesEscolhidasComDificuldadeSelecionadaSemTemasNaoSelecionados.Count);
                        questoesSelecionadas.Add(questoesEscolhidasComDificuldadeSelecionadaSemTemasNaoSelecionados.ElementAt(indice));
                        questoesEscolhidasComDificuldadeSelecionadaSemTemasNaoSelecionados.RemoveAt(indice);
                    }else if (questoesEscolhidasComDificuldadeComMenosSemTemasNaoSelecionados.Count > 0) { 
                        indice = Random.Range(0, questoesEscolhidasComDificuldadeComMenosSemTemasNaoSelecionados.Count);
                        questoesSelecionadas.Add(questoesEscolhidasComDificuldadeComMenosSemTemasNaoSelecionados.ElementAt(indice));
                        questoesEscolhidasComDificuldadeComMenosSemTemasNaoSelecionados.RemoveAt(indice);
                    }
                }
            }
            

        }
        // The selected list becomes the remaining questions, and nrDeQuestoes records its size
        // before any are answered.
        questoesNaoRespondidas = questoesSelecionadas;
        nrDeQuestoes = questoesSelecionadas.Count;


    }




    //recriar teste
    private void RecriarTeste(){
        // The saved string holds 1-based ids joined by hyphens, so "3-7" yields questoes[2] then
        // questoes[6]. An empty or non-numeric piece makes int.Parse throw, and an id above
        // questoes.Length is out of range.
        string[] idsRecuperados = PlayerPrefs.GetString("idsQuestoes").Split('-');

        List<Questao> questoesRecuperadas = new List<Questao>();

        foreach (string id in idsRecuperados)
            questoesRecuperadas.Add(questoes[int.Parse(id)-1]);

        questoesNaoRespondidas = questoesRecuperadas;
        nrDeQuestoes = questoesRecuperadas.Count;
    }


    void Update(){
        // The comparison uses the rounded value, so the rollover happens once segundos reaches
        // 59.5, and the seconds restart at 0.
        if (Mathf.RoundToInt(segundos) == 60){
            minutos++;
            segundos = 0;
        }else{
            segundos += Time.deltaTime;
        }

        // Both parts are shown with two digits; for example, 1 minute and 5.3 seconds shows
        // "01:05".
        time.text = minutos.ToString("00") + ":" + segundos.ToString("00");
    }

    //Mostrar uma questao aleatoria
    void GerarQuestaoAleatoria(){
        // Tela de Resultado
        if(questoesNaoRespondidas.Count == 0){

            // The scores, the question count and this test's ids are stored in PlayerPrefs, and
            // the banner is hidden, before the next scene loads.
            PlayerPrefs.SetInt("acertos", acertos);
            PlayerPrefs.SetInt("erros", erros);
            PlayerPrefs.SetInt("nrDeQuestoes", nrDeQuestoes);
            PlayerPrefs.SetString("ultimoTeste", idsDoTesteActual);

            GameObject.Find("GameManager").GetComponent<BannerManager>().hideBanner();
            GetComponent<StartScript>().proximaCena();
        }
        else
        {
            // Padrao keeps the stored order by always taking the first remaining question, while
            // Random picks any remaining one.
            switch (PlayerPrefs.GetString("ModoDeJogo"))
            {
                case "Padrao":
                    questaoAtual = questoesNaoRespondidas[0];
                    break;
                case "Random":
                    int indiceAleatorio = Random.Range(0, questoesNaoRespondidas.Count);
                    questaoAtual = questoesNaoRespondidas[indiceAleatorio];
                    break;
            }

            // Only the last remaining question is appended without a trailing hyphen, so the ids
            // 4, 9 and 2 shown in that order give "4-9-2".
            if (questoesNaoRespondidas.Count == 1)
                idsDoTesteActual += questaoAtual.id;
            else
                idsDoTesteActual += questaoAtual.id + "-";

            //mostrar a questao
            questao.text = questaoAtual.questao;
            imagem.sprite = questaoAtual.foto;

            //mostrar a resposta em botoes
            int indiceRandomico = 0;
            // Each slot draws from a shrinking copy, so no alternative is shown twice, and
            // ToList/ToArray make new arrays that leave questaoAtual.alternativas unchanged. With
            // fewer than four alternatives only that many slots are filled. With four or more,
            // four random ones are shown. alternativa needs at least four elements.
            string[] alternativasAuxiliar = questaoAtual.alternativas;
            if (questaoAtual.alternativas.Length < 4){

                for (int i = 0; i < questaoAtual.alternativas.Length; i++)
                {
                    indiceRandomico = Random.Range(0, alternativasAuxiliar.Length);
                    alternativa[i].text = alternativasAuxiliar[indiceRandomico];

                    List<string> Auxiliar = alternativasAuxiliar.ToList();
                    Auxiliar.RemoveAt(indiceRandomico);
                    alternativasAuxiliar = Auxiliar.ToArray();
                }
            }
            if (questaoAtual.alternativas.Length >= 4){
                for (int i = 0; i < 4; i++)
                {
                    indiceRandomico = Random.Range(0, alternativasAuxiliar.Length);
                    alternativa[i].text = alternativasAuxiliar[indiceRandomico];

                    List<string> Auxiliar = alternativasAuxiliar.ToList();
                    Auxiliar.RemoveAt(indiceRandomico);
                    alternativasAuxiliar = Auxiliar.ToArray();
                }
            }

            // A slot whose text is not among this question's alternatives is blanked and its
            // button disabled; this includes text left over from an earlier question in an
            // unfilled slot. All other slots are enabled.
            foreach (var item in alternativa){
                if (questaoAtual.alternativas.Contains(item.text))
                {
                    item.GetComponentInParent<Button>().interactable = true;
                }
                else
                {
                    item.GetComponentInParent<Button>().interactable = false;
                    item.text = string.Empty;
                }
            }

        }
    }

    void ProximaQuestao()
    {

    }

    /// <summary>
    /// Removes the answered question first so it cannot be drawn again, waits tempoDeTransicao
    /// seconds, then shows the next question or ends the test. botaoClicado is cleared only after
    /// the new question is up, and every alternative's Animator is rebound.
    /// </summary>
    public System.Collections.IEnumerator TransicaoParaProximaQuestao()
    {
        // tira a questao que ja foi respondida
        questoesNaoRespondidas.Remove(questaoAtual);

        // Tempo de atraso entre da nova questao
        yield return new WaitForSeconds(tempoDeTransicao);

        GerarQuestaoAleatoria();
        botaoClicado = false;

        foreach (var item in alternativa){
            item.GetComponentInParent<Animator>().Rebind();
        }
    }

    private System.Collections.IEnumerator DesablePan(){
        yield return new WaitForSeconds(1f);
        painel.SetActive(false);
    }

    /// <summary>
    /// Numbers questoes from 1 in array order, so a question's id is its index plus one.
    /// </summary>
    public void atribuirIDs(){
        int i = 1;

        foreach (var q in questoes)
        {
            q.id = i;
            i++;
        }
    }
}
