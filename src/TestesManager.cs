/*
 * Rebuilds the saved-tests list on Start or whenever ListarTestes is called again. It clears the
 * rows under parent, then makes one prefab copy per line from FileManager.ReadAllLines.
 */
using UnityEngine;

public class TestesManager : MonoBehaviour
{
    public GameObject caixaDeOpcoes;
    public GameObject prefab;
    public GameObject parent;

    void Start()
    {
        ListarTestes();
    }

    //uma linha do testes.txt: "id:N+nome:...+tema:...+dificuldade:...+data:...|ids"
    public void ListarTestes()
    {
        // Walks parent's direct children; the Transform found is parent's own, and enumerating a
        // Transform yields its children.
        foreach (Transform teste in parent.GetComponentInChildren<Transform>())
        {
            Destroy(teste.gameObject);
        }

        foreach (string linha in FileManager.ReadAllLines())
        {
            string[] dados = linha.Substring(0, linha.IndexOf('|')).Split('+');

            GameObject novoTeste = Instantiate(prefab);
            novoTeste.transform.SetParent(parent.GetComponent<Transform>());
            novoTeste.GetComponent<RectTransform>().localScale = Vector3.one;
            novoTeste.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

            // For example, "id:4+nome:Sinais 1+...|3-17-5" gives id 4, text "Sinais 1" and
            // questoes "3-17-5". A line without '|' makes Substring throw.
            novoTeste.GetComponent<ModelTesteSalvo>().id = int.Parse(dados[0].Substring(dados[0].IndexOf(':') + 1));
            novoTeste.GetComponent<ModelTesteSalvo>().questoes = linha.Substring(linha.IndexOf('|') + 1);
            novoTeste.GetComponent<ModelTesteSalvo>().texto.text = dados[1].Substring(dados[1].IndexOf(':') + 1);
        }
    }
}
