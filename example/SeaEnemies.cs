// The sea scene's enemy ships and sea creatures (jobs N13-N15), built into the sea scene by SeaScene.
// Enemy ships spawn east of the player's start (x 55-94, y 20-59) and circle their meeting point
// (75, 40), clear of the zones; sailing a third faster than the player's ship, they can close in on it.
// Creature spawners: shallow west of the island, medium north-west (the camera comes within 30-40 at
// about 11 s sailing north), deep far north (about 21 s); each is turned so that its creatures swim
// away from the zones (a creature swims along its local +x).
using UnityEngine;
using static SeaScene;

public static class SeaEnemies
{
    public static void Build(GameObject camera)
    {
        EnemieSpawn spawn = Obj("Spawn de Inimigos", 55, 20).AddComponent<EnemieSpawn>();
        spawn.estaAtivo = true;
        spawn.limite = 3;
        spawn.pontoConvergencia = Obj("Ponto de Convergencia", 75, 40).transform;
        spawn.inimigos.Add(Navio());

        GameObject tubarao = Criatura("Tubarao", 2, 1), baleia = Criatura("Baleia", 5, 2);
        Cardume("Cardume Raso", -50, 40, 180, MobSpawn.PROFUNDIDADE_RASO);
        Cardume("Cardume Medio", -35, 60, 180, MobSpawn.PROFUNDIDADE_MEDIO);
        Cardume("Cardume Profundo", 35, 100, 0, MobSpawn.PROFUNDIDADE_FUNDO);

        void Cardume(string name, float x, float y, float angulo, int profundidade)
        {
            GameObject o = Obj(name, x, y);
            o.transform.rotation = Quaternion.Euler(0, 0, angulo);
            MobSpawn mobs = o.AddComponent<MobSpawn>();
            mobs.tubarao = tubarao;
            mobs.baleia = baleia;
            mobs.cam = camera;
            mobs.profundidade = profundidade;
        }
    }

    // The enemy ship prefab, bow along local +y. Its hull is a trigger (InimigoBarco meets balls and
    // ships by OnTriggerEnter2D), small enough that its own balls, fired from 5 units abeam, clear it.
    // Components in Start order: ModuloAtaque finds the inventory before InimigoBarco calls MudarBala.
    static GameObject Navio()
    {
        GameObject navio = Host.Prefab(Obj("Navio Inimigo", 0, 0));
        navio.tag = Barco.TAG_BARCO;
        Show(navio, "navio inimigo");
        navio.AddComponent<Rigidbody2D>();
        Box(navio, 3, 3, true);
        AtaqueSystem ataque = navio.AddComponent<AtaqueSystem>();
        navio.AddComponent<SystemVida>();
        navio.AddComponent<InventarioBasico>();
        navio.AddComponent<TripulacaoSystem>();
        MovimentosBasicos movimento = navio.AddComponent<MovimentosBasicos>();
        movimento.velocidadeMax = 6;
        movimento.velocideangulo = 15;
        navio.AddComponent<ModuloAtaque>();
        FuzzyTeste fuzzy = navio.AddComponent<FuzzyTeste>();
        InimigoBarco inimigo = navio.AddComponent<InimigoBarco>();

        ataque.lados.Add(Obj("Canhoes Direita", 5, 0, navio.transform).transform);
        ataque.lados.Add(Obj("Canhoes Esquerda", -5, 0, navio.transform).transform);
        ataque.particulasDireita = Obj("Fumaca Direita", 5, 0, navio.transform).AddComponent<ParticleSystem>();
        ataque.particulasEsquerda = Obj("Fumaca Esquerda", -5, 0, navio.transform).AddComponent<ParticleSystem>();
        ataque.particulasDireita.rate = ataque.particulasEsquerda.rate = 30;

        // Water and ammunition as whatShouldIDoNext reads them: water 0-100 and at most 10 throwable
        // items (InventarioBasico.limite), both divided by 100.
        fuzzy.pouco = Curva(0, 1, 0.4f, 0);
        fuzzy.media = Curva(0.2f, 0, 0.5f, 1, 0.8f, 0);
        fuzzy.muito = Curva(0.5f, 0, 0.8f, 1);
        fuzzy.balasPouco = Curva(0, 1, 0.04f, 0);
        fuzzy.balasMedia = Curva(0.02f, 0, 0.05f, 1, 0.08f, 0);
        fuzzy.balasMuito = Curva(0.06f, 0, 0.1f, 1);
        fuzzy.atacarPouco = Curva(0, 1, 0.5f, 0);
        fuzzy.atacarMedio = Curva(0.25f, 0, 0.5f, 1, 0.75f, 0);
        fuzzy.atacarMuito = Curva(0.5f, 0, 1, 1);

        // The sensors, each list in the order InimigoBasico indexes it.
        foreach (var (nome, x, y) in new[] { ("Esquerda", -4f, 7f), ("Centro", 0f, 8f), ("Direita", 4f, 7f) })
            inimigo.sensoresDirecao.Add(Obj("Direcao " + nome, x, y, navio.transform));
        foreach (var (nome, x, y) in new[] { ("Esquerda", -3f, 5f), ("Centro", 0f, 6f), ("Direita", 3f, 5f) })
            inimigo.sensoresColisao.Add(Colisor("Colisao " + nome, x, y, navio));
        inimigo.sensoresColisaoAuxiliares.Add(Colisor("Auxiliar Direita", 3.5f, -4, navio));
        inimigo.sensoresColisaoAuxiliares.Add(Colisor("Auxiliar Esquerda", -3.5f, -4, navio));
        foreach (var (nome, x, y) in new[] { ("Direita", 5f, 0f), ("Esquerda", -5f, 0f), ("Direita Cima", 5f, 4f),
            ("Direita Baixo", 5f, -4f), ("Esquerda Cima", -5f, 4f), ("Esquerda Baixo", -5f, -4f) })
            inimigo.sensoresTiro.Add(Obj("Tiro " + nome, x, y, navio.transform));
        return navio;
    }

    static GameObject Colisor(string name, float x, float y, GameObject navio)
    {
        GameObject o = Obj(name, x, y, navio.transform);
        o.AddComponent<Colisores>();
        Box(o, 2, 2, true);
        return o;
    }

    // A creature prefab: it swims by Movimento; a kinematic body, so creatures pass each other and
    // stop only when they hit a solid hull with a body that is not kinematic (a ship's).
    static GameObject Criatura(string name, float w, float h)
    {
        GameObject o = Host.Prefab(Obj(name, 0, 0));
        Show(o, name.ToLowerInvariant());
        o.AddComponent<Rigidbody2D>().isKinematic = true;
        Box(o, w, h, false);
        o.AddComponent<Movimento>();
        return o;
    }

    // A membership curve through (time, value) pairs, straight between them.
    static AnimationCurve Curva(params float[] p)
    {
        var keys = new Keyframe[p.Length / 2];
        for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(p[2 * i], p[2 * i + 1]);
        for (int i = 1; i < keys.Length; i++)
            keys[i - 1].outTangent = keys[i].inTangent = (keys[i].value - keys[i - 1].value) / (keys[i].time - keys[i - 1].time);
        return new AnimationCurve(keys);
    }
}
