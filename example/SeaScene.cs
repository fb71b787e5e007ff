// The sea scene, as its Unity scene would hold it: the player's ship and its world (jobs N1-N12).
// The ship starts at (0, 0) heading north in a plain zone. Straight on: the arena (y 24-32), then the
// storm zone (y 40-80). Helm to port (Horizontal=-1 for 9 s, then straight on west): the island, with
// its rock. The target ship sails north abeam to starboard, at x 12, in reach of the right broadside.
using UnityEngine;
using UnityEngine.UI;

public static class SeaScene
{
    public const string Name = "Sea";

    public static void Build()
    {
        // The player's ship: its subsystems, the two cannon spawn points (right, then left, 6 units
        // abeam, so a ball and PegarDesvio's y offset clear the 2 x 6 collider at any heading), the
        // side particles and the light.
        GameObject navio = Obj("Navio", 0, 0);
        navio.tag = PlayerSystem.TAG_PLAYER;
        Show(navio, "navio");
        navio.AddComponent<AudioSource>();
        navio.AddComponent<Rigidbody2D>();
        Box(navio, 2, 6, false);
        AtaqueSystem ataque = navio.AddComponent<AtaqueSystem>();
        navio.AddComponent<SystemVida>();
        navio.AddComponent<InventarioBasico>();
        navio.AddComponent<TripulacaoSystem>();
        MovimentosBasicos movimento = navio.AddComponent<MovimentosBasicos>();
        navio.AddComponent<ModuloAtaque>();
        PlayerSystem player = navio.AddComponent<PlayerSystem>();
        player.audioTiro = new AudioClip("tiro de canhao");
        player.audioMusicaNoite = new AudioClip("musica da noite");
        ataque.lados.Add(Obj("Canhoes Direita", 6, 0, navio.transform).transform);
        ataque.lados.Add(Obj("Canhoes Esquerda", -6, 0, navio.transform).transform);
        ataque.particulasDireita = Particles("Fumaca Direita", 6, navio.transform, 30);
        ataque.particulasEsquerda = Particles("Fumaca Esquerda", -6, navio.transform, 30);
        movimento.luz = Obj("Luz", 0, 0, navio.transform);
        Show(movimento.luz, "luz do navio");
        movimento.luz.SetActive(false);

        // The camera follows the ship; its animator plays "balancar" and "colidir".
        GameObject camera = Obj("Main Camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Animator>();
        camera.AddComponent<CameraSystem>().player = navio;
        camera.AddComponent<CameraController>();

        // GameBoard: the portraits (0 the captain, 1 the crewman) and the ball prefabs by item code.
        GameBoard board = Obj("GameBoard", 0, 0).AddComponent<GameBoard>();
        board.concepts.Add(new Sprite("capitao"));
        board.concepts.Add(new Sprite("marujo"));
        board.balas.Add(Bala<Balas>("Bala de canhao"));
        board.balas.Add(Bala<BalaEncadeada>("Bala encadeada"));

        // The dialogue box: the sign holds the text and the face.
        TextController dialogo = Obj("Dialogo", 0, -8).AddComponent<TextController>();
        dialogo.letreiro = Obj("Letreiro", 0, -8, dialogo.transform);
        Picture(dialogo.letreiro, "letreiro");
        dialogo.texto = Obj("Texto", 0, -8, dialogo.letreiro.transform).AddComponent<Text>();
        dialogo.imagem = Picture(Obj("Rosto", -6, -8, dialogo.letreiro.transform), null);

        // The HUD.
        HUDcontroller hud = Obj("HUD", 0, 0).AddComponent<HUDcontroller>();
        hud.recarregaCanhao = Picture(Obj("Recarregar", 6, -6, hud.transform), "recarregar canhoes").gameObject;
        hud.painelInventario = Picture(Obj("Inventario", 6, 0, hud.transform), "painel do inventario").gameObject;
        hud.imagemTimao = Picture(Obj("Timao", -6, -6, hud.transform), "timao").gameObject;
        hud.imagemTimao.AddComponent<Rigidbody2D>();
        hud.textoVento = Obj("Vento", -6, 6, hud.transform).AddComponent<Text>();
        hud.textoFuros = Obj("Furos", 6, 6, hud.transform).AddComponent<Text>();
        hud.textoQuantidadeBalas = Obj("Quantidade de Balas", 6, -4, hud.transform).AddComponent<Text>();
        hud.sliderVida = Obj("Agua", 6, 5, hud.transform).AddComponent<Slider>();
        hud.balaSelecionada = Picture(Obj("Bala Selecionada", 6, -5, hud.transform), null);

        // The weather: rain starts at rate 0 (it ramps in whole steps), fog and thunder at their own.
        Tempo tempo = Obj("Tempo", 0, 0).AddComponent<Tempo>();
        tempo.chuva = Particles("Chuva", 0, tempo.transform, 0);
        tempo.nevoa = Particles("Nevoa", 0, tempo.transform, 20);
        tempo.trovao = Particles("Trovao", 0, tempo.transform, 5);

        // The zones, the island with its rock, the arena and the target ship.
        Zone("Quadrante Inicial", 0, 0, 40, 32).AddComponent<QuadranteSystem>();
        Zone("Quadrante da Tempestade", 0, 60, 20, 40).AddComponent<QuadranteSystem>().infinityThunderStorm = true;
        Zone("Arena", 0, 28, 8, 8).AddComponent<Arena>();
        GameObject ilha = Zone("Ilha da Tartaruga", -35, 23, 12, 12);
        ilha.tag = IlhaSystem.ILHA_TAG;
        ilha.AddComponent<IlhaSystem>().nome = "Ilha da Tartaruga";
        Show(ilha, "ilha");
        GameObject rochedo = Obj("Rochedo", -38, 23, ilha.transform);
        Show(rochedo, "rochedo");
        Box(rochedo, 3, 3, false);

        GameObject alvo = Obj("Navio Alvo", 12, -0.5f);
        alvo.tag = Barco.TAG_BARCO;
        Show(alvo, "navio mercante");
        alvo.AddComponent<Rigidbody2D>();
        Box(alvo, 2, 6, false);
        alvo.AddComponent<SystemVida>();
        alvo.AddComponent<Barco>();

        SeaEnemies.Build(camera);
    }

    internal static GameObject Obj(string name, float x, float y, Transform parent = null)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y);
        o.transform.parent = parent;
        return o;
    }

    internal static void Show(GameObject o, string sprite) => o.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);

    static Image Picture(GameObject o, string sprite)
    {
        Image image = o.AddComponent<Image>();
        if (sprite != null) image.sprite = new Sprite(sprite);
        return image;
    }

    internal static void Box(GameObject o, float w, float h, bool trigger)
    {
        BoxCollider2D box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
    }

    static GameObject Zone(string name, float x, float y, float w, float h)
    {
        GameObject o = Obj(name, x, y);
        Box(o, w, h, true);
        return o;
    }

    static ParticleSystem Particles(string name, float x, Transform parent, float rate)
    {
        ParticleSystem p = Obj(name, parent.position.x + x, parent.position.y, parent).AddComponent<ParticleSystem>();
        p.rate = rate;
        return p;
    }

    // A ball prefab: tagged "Projetil", with a sprite, a trigger collider and a body.
    static GameObject Bala<T>(string name) where T : Balas
    {
        GameObject o = Host.Prefab(Obj(name, 0, 0));
        o.tag = Balas.BALA_TAG;
        Show(o, name.ToLowerInvariant());
        o.AddComponent<CircleCollider2D>().isTrigger = true;
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<T>();
        return o;
    }
}
