// Stand-in for the game's PHP server (dataWriter.host): the same endpoints, answering in the form the game parses,
// from state kept in memory. It starts with a few schools, two news items, one promoter code and the versions
// 1.0 and 1.1; it starts with no coupon (coupons are bought with money).

public class Utilizador
{
    public int id, nrTestes, cs;
    public string username, nome, cell, email, escola, senha;
}

public class Cuppon
{
    public int valor, idUser;
    public bool usado;
    public string dataDeUso;
}

public class Estado
{
    public readonly List<Utilizador> utilizadores = new();
    public readonly Dictionary<string, Cuppon> cuppons = new();
    public readonly List<string> promotores = new() { "PROM2024" };
    public readonly List<string> escolas = new() { "Escola de Condução Maputo", "Escola de Condução da Beira", "Escola de Condução de Nampula" };
    public readonly List<(string imagem, string texto)> noticias = new()
    {
        ("noticia1.png", "Novo tema de perguntas: Regras de Circulação."),
        ("noticia2.png", "Compre CS por M-Pesa e jogue mais testes."),
    };
    public readonly List<(string versao, bool obrigatoria)> versoes = new() { ("1.0", false), ("1.1", false) };
}

public static class Servidor
{
    public static Estado estado;

    // Um PNG de 1x1 em branco: a imagem de cada notícia.
    static readonly byte[] imagemEmBranco = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

    public static void Main(string[] args) => Criar(args).Run();

    public static WebApplication Criar(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        var e = estado = new Estado();
        Utilizador Usuario(IFormCollection f) => e.utilizadores.Find(u => u.username == f["username"]);
        string Disponivel(bool livre) => livre ? "Disponivel" : "Indisponivel";
        void Rota(string nome, Func<IFormCollection, string> resposta) =>
            app.Map("/app/" + nome, async (HttpContext c) =>
                await c.Response.WriteAsync(resposta(c.Request.HasFormContentType ? await c.Request.ReadFormAsync() : FormCollection.Empty)));

        Rota("verificaoPHP.php", f =>
            "username:" + Disponivel(Usuario(f) == null) +
            "|email:" + Disponivel(!e.utilizadores.Exists(u => u.email == f["email"])) +
            "|cell:" + Disponivel(!e.utilizadores.Exists(u => u.cell == f["cell"])));
        Rota("ultimoID.php", f => e.utilizadores.Select(u => u.id).DefaultIfEmpty(0).Max().ToString());
        Rota("sqlInsert.php", f =>
        {
            var novo = new Utilizador
            {
                id = int.Parse(f["id"]), username = f["username"], nome = f["nome"], cell = f["cell"], email = f["email"],
                escola = f["escola"], senha = f["senha"], nrTestes = int.Parse(f["nrTestes"]), cs = int.Parse(f["cs"]),
            };
            if (e.utilizadores.Exists(u => u.username == novo.username || u.email == novo.email || u.cell == novo.cell || u.id == novo.id))
                return "0";
            e.utilizadores.Add(novo);
            return "1";
        });
        Rota("loginVerify.php", f => Usuario(f) is Utilizador u && u.senha == f["senha"] ? "1" : "0");
        Rota("sqlUserData.php", f => Usuario(f) is Utilizador u
            ? $"id:{u.id}|username:{u.username}|nome:{u.nome}|cell:{u.cell}|email:{u.email}|escola:{u.escola}|nrTestes:{u.nrTestes}|cs:{u.cs}"
            : "");
        Rota("downloadEscolas.php", f => string.Concat(e.escolas.Select(x => x + "|")));
        Rota("updateEscola.php", f =>
        {
            if (Usuario(f) is not Utilizador u) return "0";
            u.escola = f["escola"];
            return "1";
        });
        Rota("urlUpdateCsTestes.php", f =>
        {
            if (Usuario(f) is not Utilizador u) return "0";
            u.cs = int.Parse(f["cs"]);
            u.nrTestes = int.Parse(f["nrTestes"]);
            return "1";
        });
        Rota("cupponVerify.php", f =>
            !e.cuppons.TryGetValue(f["cuppon"], out var c) ? "0" : c.usado ? "2" : "1|" + c.valor);
        Rota("updateCuppon.php", f =>
        {
            if (!e.cuppons.TryGetValue(f["cuppon"], out var c)) return "0";
            c.usado = true;
            c.idUser = int.Parse(f["idUser"]);
            c.dataDeUso = f["dataDeUso"];
            return "1";
        });
        Rota("sqlVerificarPromotor.php", f => e.promotores.Count > 0 ? "1" : "0");
        Rota("sqlValidarPromotor.php", f => e.promotores.Contains(f["codigoPromotor"]) ? "1" + f["codigoPromotor"] : "0");
        Rota("noticias.php", f => string.Concat(e.noticias.Select(n => "https://app-server.example/app/imagens/" + n.imagem + "|" + n.texto + "*")));
        Rota("appVersion.php", f =>
        {
            var minha = Version.Parse(f["MyVersion"]);
            var acima = e.versoes.Where(v => Version.Parse(v.versao) > minha).ToList();
            var ultima = e.versoes.Select(v => v.versao).MaxBy(Version.Parse);
            return ultima + ";" + (acima.Exists(v => v.obrigatoria) ? 1 : 0) + ";" + acima.Count;
        });
        app.Map("/app/imagens/{nome}", () => Results.Bytes(imagemEmBranco, "image/png"));
        return app;
    }
}
