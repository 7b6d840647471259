/*
 * Fills a news panel from the server: updateNoticias clears the old items under parent and starts
 * baixarNoticias, which adds one prefab per entry and starts baixarImagem for each. Loading is
 * hidden at once on an empty reply, otherwise when any image download finishes. Both public entry
 * points do nothing when there is no connection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControllerNoticias : MonoBehaviour
{
    public GameObject loading;
    public GameObject prefab;
    public GameObject parent;
    public GameObject PanNoticias;
    public GameObject star;


    // Use this for initialization
    void Start()
    {
  
 

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator baixarNoticias()
    {

        WWW dados = new WWW(dataWriter.urlNoticias);
        yield return dados;

        print(dados.text);

        if (!dados.text.Equals(string.Empty))
        {
            star.SetActive(true);

            // Entries are split on '*' and each is "image URL|text": for "a.png|Olá" index 0 is
            // the image URL and index 1 the text, and an entry with no '|' throws on index 1.
            string[] noticias = dados.text.Split('*');

            foreach (string noticia in noticias)
            {

                if (!noticia.Equals(string.Empty))
                {
                    GameObject novaNoticia = Instantiate(prefab);
                    novaNoticia.transform.SetParent(parent.GetComponent<Transform>());
                    // SetParent keeps the world transform by default, so scale and position are
                    // reset to fit the layout.
                    novaNoticia.GetComponent<RectTransform>().localScale = Vector3.one;
                    novaNoticia.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

                    novaNoticia.GetComponent<ModelNoticia>().texto.text = noticia.Split('|')[1];


                    StartCoroutine( baixarImagem(noticia.Split('|')[0], novaNoticia.GetComponent<ModelNoticia>().imagem, novaNoticia.GetComponent<ModelNoticia>().content, novaNoticia.GetComponent<ModelNoticia>().texto));
                }
            }

        }
        else
        {
            loading.SetActive(false);
        }

    }

    IEnumerator baixarImagem(string url, RawImage imagem, GameObject content, Text texto)
    {

        WWW dados = new WWW(url);
        yield return dados;

        imagem.texture = dados.texture;
        // Sizes the content holder to the text's measured height, with a -20 width delta.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(-20, texto.GetComponent<RectTransform>().rect.height);
        loading.SetActive(false);
    }

    public void updateNoticias()
    {
        if (StartScript.verificarConexaoComInternet())
        {

            loading.SetActive(true);

            foreach (Transform noticia in parent.GetComponentInChildren<Transform>())
            {
                Destroy(noticia.gameObject);
            }

            StartCoroutine(baixarNoticias());
        }
    }

    public void ShowNoticias()
    {
        if (StartScript.verificarConexaoComInternet())
        {
            PanNoticias.SetActive(true);
            updateNoticias();
        }
    }

    public void HideNoticias()
    {
        PanNoticias.SetActive(false);
    }
}
