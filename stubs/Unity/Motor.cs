// Stand-in for Unity's player loop and renderer: the scenes in build order, frames on a virtual clock
// (Awake, Start, FixedUpdate, Update, coroutines; a scene loads at the end of the frame and wakes in the next), and the screen
// as one line on standard output each time something a player would see changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Motor
    {
        public const float Passo = 0.02f;

        class Rotina
        {
            public MonoBehaviour dono;
            public IEnumerator corpo;
            public double ate;
            public long quadro;
        }

        internal static readonly List<GameObject> raizes = new List<GameObject>();
        static readonly List<(string nome, Action construir)> cenas = new List<(string, Action)>();
        static readonly List<Rotina> rotinas = new List<Rotina>();
        static int? cenaPendente;
        static long quadros;
        static bool carregou;

        public static double tempo { get; private set; }
        public static int cenaActual { get; private set; } = -1;
        public static bool terminado { get; private set; }

        static bool construindo;

        // O ecrã: enquanto uma cena se constrói nada se mostra, como num ecrã de carregamento.
        public static void Mostrar(string linha)
        {
            if (!construindo) Console.WriteLine(linha);
        }

        // Começa de novo, sem cenas: cada arranque (ou teste) regista as suas.
        public static void Reiniciar()
        {
            raizes.Clear();
            cenas.Clear();
            rotinas.Clear();
            cenaPendente = null;
            cenaActual = -1;
            terminado = false;
        }

        public static void Registar(string nome, Action construir) => cenas.Add((nome, construir));

        internal static void PedirCena(int indice) => cenaPendente = indice;

        // Um objecto que é prefab, e não parte da cena: só as suas cópias correm.
        public static GameObject Prefab(GameObject objecto)
        {
            raizes.Remove(objecto);
            return objecto;
        }

        internal static void Sair()
        {
            terminado = true;
            Mostrar("[fim do jogo]");
        }

        public static List<GameObject> Ativos()
        {
            var lista = new List<GameObject>();
            void Juntar(GameObject g)
            {
                if (!g.ativo) return;
                lista.Add(g);
                foreach (Transform filho in g.transform) Juntar(filho.gameObject);
            }
            foreach (var raiz in raizes.ToList()) Juntar(raiz);
            return lista;
        }

        static void Chamar(MonoBehaviour componente, string metodo)
        {
            if (componente.gameObject.destruido) return;
            var m = componente.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { m?.Invoke(componente, null); }
            catch (TargetInvocationException e) { Mostrar("[erro] " + e.InnerException.Message); }
        }

        public static void Quadro()
        {
            if (terminado) return;
            quadros++;
            carregou = false;
            var componentes = Ativos().SelectMany(g => g.componentes.OfType<MonoBehaviour>()).ToList();
            foreach (var c in componentes.Where(c => !c.desperto)) { c.desperto = true; Chamar(c, "Awake"); }
            foreach (var c in componentes.Where(c => !c.iniciado)) { c.iniciado = true; Chamar(c, "Start"); }
            foreach (var c in componentes) Chamar(c, "FixedUpdate");
            foreach (var c in componentes) Chamar(c, "Update");
            tempo += Passo;
            foreach (var r in rotinas.ToList())
                if (r.dono.gameObject.destruido) rotinas.Remove(r);
                else if (quadros > r.quadro && tempo >= r.ate) Avancar(r);
            if (cenaPendente != null) Carregar(cenaPendente.Value);
        }

        static void Carregar(int indice)
        {
            cenaPendente = null;
            carregou = true;
            foreach (var g in raizes) g.Destruir();
            raizes.Clear();
            rotinas.Clear();
            cenaActual = indice;
            Mostrar("[cena] " + indice + " " + cenas[indice].nome);
            construindo = true;
            try { cenas[indice].construir(); }
            finally { construindo = false; }
        }

        internal static Coroutine Iniciar(MonoBehaviour dono, IEnumerator corpo)
        {
            Avancar(new Rotina { dono = dono, corpo = corpo });
            return new Coroutine();
        }

        // Corre a rotina até ao seguinte yield: null ou WWW esperam pelo quadro seguinte, WaitForSeconds pelo tempo dito.
        static void Avancar(Rotina r)
        {
            rotinas.Remove(r);
            try
            {
                if (!r.corpo.MoveNext()) return;
            }
            catch (Exception e)
            {
                Mostrar("[erro] " + e.Message);
                return;
            }
            r.quadro = quadros;
            r.ate = tempo + (r.corpo.Current is WaitForSeconds espera ? espera.segundos : 0);
            rotinas.Add(r);
        }

        // Corre quadros até nenhuma rotina esperar e nenhuma cena estar por carregar ou por começar, no máximo alguns segundos virtuais.
        public static void Correr(double maximo = 5)
        {
            var fim = tempo + maximo;
            do Quadro();
            while (!terminado && (rotinas.Count > 0 || cenaPendente != null || carregou) && tempo < fim);
        }

        public static void Esperar(double segundos)
        {
            var fim = tempo + segundos;
            while (!terminado && tempo < fim) Quadro();
        }
    }
}
