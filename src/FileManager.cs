/*
 * Keeps saved tests as lines of a text file under persistentDataPath, each a header
 * "id:N+nome:…+tema:…+dificuldade:…+data:…|" followed by the PlayerPrefs "ultimoTeste" string.
 * Awake sets the static path and Start creates the file if absent, so the static helpers need
 * Awake to have run. GuardarTeste checks for a repeat and otherwise opens the naming dialog;
 * Salvar appends the line and disables the save button.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class FileManager : MonoBehaviour
{
    public UnityEngine.UI.Button botaoSalvar;
    public Text nomeDoTeste;
    public GameObject inserirNome;

    public static string filePath;

    void Awake()
    {
        //Find out where to put the file.
        filePath = Application.persistentDataPath + "/testes.txt";
    }

    // Use this for initialization
    void Start()
    {
        //If the file doesn't exist, create it.
        if (!File.Exists(filePath))
        {
            // Close releases the stream File.Create returns so later reads and writes can open the
            // file.
            File.Create(filePath).Close();
        }

        print(filePath);
    }


    public static int LastTestID()
    {
        if (ReadAllLines().Length == 0)
            return 1;

        // For a last line "id:4+nome:..." the first '+' field is "id:4", the text after ':' is
        // "4", and 5 is returned; an empty file gives 1.
        string idUltimoTeste = ReadAllLines()[ReadAllLines().Length - 1].Split('+')[0];
        int id = int.Parse(idUltimoTeste.Substring(idUltimoTeste.IndexOf(':') + 1));

        id = id + 1;

        return id;
    }

    public static string[] ReadAllLines()
    {
        return File.ReadAllLines(filePath);
    }

    //Write data to the path, this adds a line to the .txt
    public static void WriteLine(string text)
    {
        using (StreamWriter writer = new StreamWriter(filePath, true))
        {
            writer.WriteLine(text);

        }
    }

    //Remove a single line from the .txt
    public static void RemoveLine(int id)
    {
        // Lines are read before the writer opens, because opening without append truncates the
        // file.
        string[] lines = ReadAllLines();

        using (StreamWriter writer = new StreamWriter(filePath))
        {
            foreach (string line in lines)
            {
                if (line.Split('+')[0].Substring(line.Split('+')[0].IndexOf(':') + 1).Equals(id.ToString()))
                    continue;
                else
                    writer.WriteLine(line);
            }
        }
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void GuardarTeste()
    {
        bool repeated = false;

        foreach (string linha in ReadAllLines())
        {
            // A line counts as a repeat when its text after the first '|' equals ultimoTeste's
            // text after its own first '|'.
            if (linha.Substring(linha.IndexOf('|') + 1).Equals(PlayerPrefs.GetString("ultimoTeste").Substring(PlayerPrefs.GetString("ultimoTeste").IndexOf('|') + 1)))
            {
                repeated = true;
            }
        }

        if (repeated)
        {
            botaoSalvar.interactable = false;

        }
        else
        {
            inserirNome.GetComponent<CallDialogueBox>().clickSobre();
        }



    }

    public void Salvar()
    {
        WriteLine(DadosDoTeste() + PlayerPrefs.GetString("ultimoTeste"));
        botaoSalvar.interactable = false;
    }

    public string DadosDoTeste()
    {
        return "id:" + LastTestID() + "+" + "nome:" + nomeDoTeste.text + "+" + "tema:" + PlayerPrefs.GetString("tema") + "+" + "dificuldade:" + PlayerPrefs.GetInt("dificuldade") + "+" + "data:" + System.DateTime.Now + "|";
    }

}
