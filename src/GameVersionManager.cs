/*
 * Initializes mobile ads and then checks the app version. When online, BaixarVersao posts the
 * running version to dataWriter.urlAppVersion, reads back a semicolon-separated reply, saves the
 * latest version and session state in PlayerPrefs, and shows an update notice. When offline, Start
 * falls back to the values a previous successful check saved, so a mandatory update keeps being
 * shown without a connection. EstadoDaSessao 2 is the mandatory-update marker that both paths
 * share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameVersionManager : MonoBehaviour
{

    public string appID = "ca-app-pub-0000000000000000~0000000000";

    public GameObject caixaDeTexto;


    // Use this for initialization
    void Start()
    {

        GoogleMobileAds.Api.MobileAds.Initialize(appID);

        if (StartScript.verificarConexaoComInternet())
        {
            StartCoroutine(BaixarVersao());
        }

        else
        {
            // The offline path only sees what the last online check stored; with no stored version
            // the string comparison below still differs from Application.version and shows a
            // notice.
            if (PlayerPrefs.GetInt("EstadoDaSessao") == 2)
                caixaDeTexto.GetComponent<CallDialogueBox>().Show1("Versão " + PlayerPrefs.GetString("UltimaVersaoDisponivel") + " Já Disponível (Obrigatoria)", "Existe uma nova versão da aplicação de caráter obrigatório disponível! Não pode usar mais esta versão sobre o risco de causar dados a nova arquitetura do aplicativo. Baixe agora na playstore");
            else
            {
                if (!PlayerPrefs.GetString("UltimaVersaoDisponivel").Equals(Application.version))
                    caixaDeTexto.GetComponent<CallDialogueBox>().Show1("Versão " + PlayerPrefs.GetString("UltimaVersaoDisponivel") + " Já Disponível", "Existe uma nova versão da aplicação disponível! Baixe agora na playstore");
            }


        }

        print(PlayerPrefs.GetInt("EstadoDaSessao"));
    }

    // Update is called once per frame
    void Update()
    {

    }


    IEnumerator BaixarVersao()
    {

        WWWForm form = new WWWForm();
        form.AddField("MyVersion",Application.version);

        WWW dados = new WWW(dataWriter.urlAppVersion,form);

        yield return dados;

        print(dados.text);

        // The reply must have at least three fields: for example "1.3;0;2" gives version 1.3, not
        // mandatory, two versions ahead; a shorter reply throws here and no dialog is shown.
        double version = double.Parse(dados.text.Split(';')[0]);
        int obrigatoriedade = int.Parse(dados.text.Split(';')[1]);
        int versoesAcima = int.Parse(dados.text.Split(';')[2]);




        PlayerPrefs.SetString("UltimaVersaoDisponivel",version.ToString());

        // State 1 is set only for a stored positive playerID, and the mandatory branch below can
        // overwrite it with 2.
        if( PlayerPrefs.GetInt("playerID") > 0 )
        PlayerPrefs.SetInt("EstadoDaSessao",1);



        // Versions compare as numbers, so "1.10" and "1.1" count as equal.
        if (version != double.Parse(Application.version))
        {
            

            // The optional notice needs both a zero flag and fewer than four versions ahead; for
            // example flag 0 with versoesAcima 4 is treated as mandatory.
            if (obrigatoriedade == 0 && versoesAcima < 4)
                caixaDeTexto.GetComponent<CallDialogueBox>().Show1("Versão " + version + " Já Disponível","Existe uma nova versão da aplicação disponível! Baixe agora na playstore");
            else
            {
                PlayerPrefs.SetInt("EstadoDaSessao",2);
                caixaDeTexto.GetComponent<CallDialogueBox>().Show1("Versão " + version + " Já Disponível (Obrigatória)","Existe uma nova versão da aplicação de caráter obrigatório disponível! Não pode usar mais esta versão sobre o risco de causar dados a nova arquitetura do aplicativo. Baixe agora na playstore");
            }
                
        }


        

    }
}
