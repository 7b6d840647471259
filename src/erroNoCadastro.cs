/*
 * Shows and hides an error dialog. clickShow activates the box, sets its message and opens it.
 * clickFechar closes it and deactivates the object one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class erroNoCadastro : MonoBehaviour
{
    public GameObject caixaDialogoTestes;
    public Text titulo;
    public Text texto;

    public void clickShow(string textoLocal)
    {
        caixaDialogoTestes.SetActive(true);
        texto.text = textoLocal;
        caixaDialogoTestes.GetComponent<MaterialUI.DialogBoxConfig>().Open();
    }

    public void clickFechar()
    {
        caixaDialogoTestes.GetComponent<MaterialUI.DialogBoxConfig>().Close();
        StartCoroutine(wait1s());
    }

    IEnumerator wait1s()
    {
        yield return new WaitForSeconds(1f);
        // If clickShow runs during this second, the box is deactivated here even though it was
        // just reopened.
        caixaDialogoTestes.SetActive(false);
    }

   

    // Use this for initialization
    void Start()
    {

    }
}
