// Stand-in for the part of Unity's engine (UnityEngine) that the game's scripts, the example and the tests call.
// Objects, components and prefabs as Unity has them; the player loop that runs them is in Motor.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clona o objecto com os filhos e componentes; as referências ao original passam a apontar para a cópia, como num prefab.
        public static GameObject Instantiate(GameObject original)
        {
            var mapa = new Dictionary<object, object>();
            var copia = Copiar(original, mapa);
            // Every instance field, private or not, is copied and remapped, and List fields stay
            // shared with the original; Unity's Instantiate copies only serialized fields and
            // duplicates serialized lists.
            foreach (var componente in mapa.Values.OfType<MonoBehaviour>())
                for (var tipo = componente.GetType(); tipo != typeof(MonoBehaviour); tipo = tipo.BaseType)
                    foreach (var campo in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        campo.SetValue(componente, Remapear(campo.GetValue(componente), mapa));
            return copia;
        }

        static GameObject Copiar(GameObject original, Dictionary<object, object> mapa)
        {
            var copia = new GameObject(original.name) { ativo = original.ativo };
            mapa[original] = copia;
            mapa[original.transform] = copia.transform;
            foreach (var componente in original.componentes.Where(c => !(c is Transform)))
            {
                var novo = componente.Clonar();
                novo.gameObject = copia;
                copia.componentes.Add(novo);
                mapa[componente] = novo;
            }
            foreach (Transform filho in original.transform)
                Copiar(filho.gameObject, mapa).transform.SetParent(copia.transform);
            return copia;
        }

        static object Remapear(object valor, Dictionary<object, object> mapa)
        {
            if (valor != null && mapa.TryGetValue(valor, out var novo)) return novo;
            if (valor is Object[] lista)
            {
                var copia = (Object[])lista.Clone();
                for (int i = 0; i < copia.Length; i++) copia[i] = (Object)Remapear(copia[i], mapa);
                return copia;
            }
            return valor;
        }

        /// <summary>
        /// Marks the object and its children destroyed and detaches it at once, whereas Unity's
        /// Destroy takes effect only after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject objecto)
        {
            objecto.transform.SetParent(null);
            Motor.raizes.Remove(objecto);
            objecto.Destruir();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        internal bool ativo = true;
        internal bool destruido;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            componentes.Add(transform);
            Motor.raizes.Add(this);
        }

        public bool activeSelf => ativo;

        public void SetActive(bool valor)
        {
            if (ativo == valor) return;
            ativo = valor;
            Motor.Mostrar((valor ? "[mostrado] " : "[escondido] ") + name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var componente = new T { gameObject = this };
            componentes.Add(componente);
            return componente;
        }

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => componentes.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            // Checks inactive objects too, whereas Unity's GetComponentInChildren by default
            // ignores components on inactive GameObjects.
            var proprio = GetComponent<T>();
            if (proprio != null) return proprio;
            foreach (Transform filho in transform)
            {
                var encontrado = filho.gameObject.GetComponentInChildren<T>();
                if (encontrado != null) return encontrado;
            }
            return default;
        }

        // Um objecto activo da cena carregada com este nome.
        public static GameObject Find(string name) => Motor.Ativos().FirstOrDefault(g => g.name == name);

        internal void Destruir()
        {
            destruido = true;
            foreach (Transform filho in transform) filho.gameObject.Destruir();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var componente = t.gameObject.GetComponent<T>();
                if (componente != null) return componente;
            }
            return default;
        }

        internal Component Clonar() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool desperto, iniciado;

        public Coroutine StartCoroutine(IEnumerator rotina) => Motor.Iniciar(this, rotina);

        public static void print(object mensagem) => Motor.Mostrar("[log] " + mensagem);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> filhos = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform novo)
        {
            if (parent == null) Motor.raizes.Remove(gameObject);
            else parent.filhos.Remove(this);
            parent = novo;
            if (novo == null) Motor.raizes.Add(gameObject);
            else novo.filhos.Add(this);
        }

        // Os filhos, tirados no início: um filho destruído durante o foreach não o estraga.
        public IEnumerator GetEnumerator() => filhos.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition;
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Sprite : Object { }
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public byte[] bytes;
    }

    public class Animator : Component
    {
        public void SetTrigger(string nome) => Motor.Mostrar("[animacao] " + gameObject.name + " " + nome);
        public void SetInteger(string nome, int valor) => Motor.Mostrar("[animacao] " + gameObject.name + " " + nome + "=" + valor);
        /// <summary>
        /// Does nothing here; Unity's Rebind rebuilds the Animator's bindings and resets its state.
        /// </summary>
        public void Rebind() { }
    }

    // Guardadas num ficheiro em Application.persistentDataPath, para durarem de um arranque ao seguinte.
    public static class PlayerPrefs
    {
        static string caminho;
        static Dictionary<string, string> valores;

        static Dictionary<string, string> Valores()
        {
            var ficheiro = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (ficheiro != caminho)
            {
                caminho = ficheiro;
                valores = File.Exists(ficheiro) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(ficheiro)) : new Dictionary<string, string>();
            }
            return valores;
        }

        /// <summary>
        /// Rewrites the whole file on every set, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or the application quits.
        /// </summary>
        static void Guardar(string chave, string valor)
        {
            Valores()[chave] = valor;
            File.WriteAllText(caminho, JsonSerializer.Serialize(valores));
        }

        public static int GetInt(string chave) => Valores().TryGetValue(chave, out var v) && int.TryParse(v, out var i) ? i : 0;
        public static string GetString(string chave) => Valores().TryGetValue(chave, out var v) ? v : "";
        public static void SetInt(string chave, int valor) => Guardar(chave, valor.ToString());
        public static void SetString(string chave, string valor) => Guardar(chave, valor);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string pasta = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuizCodigoDaEstrada");

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(pasta); return pasta; }
            set { pasta = value; }
        }

        public static string version = "";
        /// <summary>
        /// A settable field fixed at LAN reachability unless assigned; Unity's is a read-only
        /// property that reflects the device's actual network.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit() => Motor.Sair();
    }

    public static class Time
    {
        /// <summary>
        /// Always one fixed step of 0.02 seconds, whereas Unity reports the real time since the
        /// previous frame.
        /// </summary>
        public static float deltaTime => Motor.Passo;
    }

    public static class Random
    {
        static readonly System.Random gerador = new System.Random();
        public static int Range(int minimo, int maximo) => gerador.Next(minimo, maximo);
    }

    public static class Mathf
    {
        public static int RoundToInt(float valor) => (int)Math.Round(valor);
    }

    public class WaitForSeconds
    {
        public readonly float segundos;
        public WaitForSeconds(float segundos) { this.segundos = segundos; }
    }

    public class Coroutine { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string cabecalho) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float altura) { } }
    public class SerializeField : Attribute { }
}
