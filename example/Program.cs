// The start: Unity's part. Registers the four scenes, loads the Login scene, then takes the player's taps as
// typed commands, one a line: type <object> <text>, click <object> <method> [argument], wait <seconds>.
// Objects that share a name are told apart as name#2, name#3, ...
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Arrancar();
        string linha;
        while (!Motor.terminado && (linha = Console.ReadLine()) != null)
            Executar(linha);
    }

    public static void Arrancar()
    {
        Application.version = "1.0";
        Motor.Reiniciar();
        Cenas.Registar();
        SceneManager.LoadScene(0);
        Motor.Correr();
    }

    public static void Executar(string linha)
    {
        var partes = linha.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (partes.Length == 0) return;
        Motor.Mostrar("> " + linha.Trim());
        var objecto = partes.Length > 1 ? Objecto(partes[1]) : null;
        if (partes[0] == "wait")
            Motor.Esperar(double.Parse(partes[1], CultureInfo.InvariantCulture));
        else if (objecto == null)
            Motor.Mostrar("? objecto desconhecido: " + linha);
        else if (partes[0] == "type")
            Escrever(objecto, partes.ElementAtOrDefault(2) ?? "");
        else if (partes[0] == "click" && partes.Length == 3 && partes[2].Split(' ') is var metodo)
            Clicar(objecto, metodo[0], metodo.ElementAtOrDefault(1));
        else
            Motor.Mostrar("? comando desconhecido: " + linha);
        Motor.Correr();
    }

    static GameObject Objecto(string nome)
    {
        int n = 1, cardinal = nome.LastIndexOf('#');
        if (cardinal > 0 && int.TryParse(nome.Substring(cardinal + 1), out n)) nome = nome.Substring(0, cardinal);
        return Motor.Ativos().Where(g => g.name == nome).ElementAtOrDefault(n - 1);
    }

    static void Escrever(GameObject objecto, string texto)
    {
        if (objecto.GetComponent<InputField>() is InputField campo) campo.text = texto;
        else if (objecto.GetComponent<Text>() is Text t) t.text = texto;
        else if (objecto.GetComponent<Dropdown>() is Dropdown lista) lista.value = int.Parse(texto);
    }

    // O que faz o botão ligado a esse método: o método público desse nome num componente do objecto.
    static void Clicar(GameObject objecto, string metodo, string argumento)
    {
        foreach (var componente in objecto.GetComponents<Component>())
        {
            var m = componente.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public);
            if (m == null) continue;
            var tipo = m.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
            object valor = tipo == typeof(int) ? int.Parse(argumento) : tipo == typeof(bool) ? bool.Parse(argumento) : tipo == typeof(GameObject) ? Objecto(argumento) : null;
            try { m.Invoke(componente, tipo == null ? null : new[] { valor }); }
            catch (TargetInvocationException e) { Motor.Mostrar("[erro] " + e.InnerException.Message); }
            return;
        }
        Motor.Mostrar("? método desconhecido: " + metodo);
    }
}
