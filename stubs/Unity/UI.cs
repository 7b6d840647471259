// Stand-in for Unity's UI components (UnityEngine.UI), its SceneManager and the UnityEngine.Networking namespace.
// A Text shows on the screen as "<object>: <text>", a Button as "[activo]" or "[inactivo]".
namespace UnityEngine.UI
{
    public class Text : Component
    {
        string conteudo = "";

        public string text
        {
            get => conteudo;
            set
            {
                if (conteudo == (value ?? "")) return;
                conteudo = value ?? "";
                Motor.Mostrar(gameObject.name + ": " + conteudo);
            }
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class RawImage : Component
    {
        public Texture texture;
    }

    public class Button : Component
    {
        bool activo = true;

        public bool interactable
        {
            get => activo;
            set
            {
                if (activo == value) return;
                activo = value;
                Motor.Mostrar((value ? "[activo] " : "[inactivo] ") + gameObject.name);
            }
        }
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Dropdown : Component
    {
        public int value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int indice) => Motor.PedirCena(indice);
        public static Scene GetActiveScene() => new Scene { buildIndex = Motor.cenaActual };
    }
}

namespace UnityEngine.Networking
{
    // Vazio: dois scripts importam este namespace.
    class Vazio { }
}
