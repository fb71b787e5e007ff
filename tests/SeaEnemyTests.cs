/*
 * Drives the Sea scene's enemy ships and creatures by input and simulated time, then calls the
 * enemy's own methods to pin its rules. Each test starts from Load, so the spawner, the meeting
 * point and the target ship are found fresh. N13 counts the spawned ships against the clock, N14
 * shoots one ship and follows its states, and N15 follows the creatures. The last tests call
 * FuzzyTeste, InimigoBarco.Atacar and a bow sensor directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The sea scene's enemy ships and sea creatures (jobs N13-N15), then the rules they rest on.</summary>
public class SeaEnemyTests
{
    static void Load(int seed = 1) => Play.Load("Sea", seed);

    static GameObject Ship => GameObject.FindGameObjectWithTag("Player");
    static InimigoBarco Enemy => GameObject.Find("Navio Inimigo").GetComponent<InimigoBarco>();
    /// <summary>
    /// Counts the screen lines that begin with the name followed by " (", one for each object of
    /// that name.
    /// </summary>
    static int Count(string name) => Host.Screen().Split('\n').Count(l => l.StartsWith(name + " ("));
    static float Distance(Component a, GameObject b) => Vector2.Distance(a.transform.position, b.transform.position);

    static void Press(string button, double then)
    {
        Input.Press(button);
        Host.Run(then);
    }

    [Fact]
    public void N13_a_ship_every_20_s_up_to_the_limit_heads_for_the_meeting_point_a_sunk_one_is_replaced_until_Desligar()
    {
        Load();
        Host.Frame();
        GameObject spawn = GameObject.Find("Spawn de Inimigos"), ponto = GameObject.Find("Ponto de Convergencia");
        InimigoBarco first = Enemy;
        Vector3 offset = first.transform.position - spawn.transform.position;
        // The first ship appears within 0 to 39 of the spawner on each axis and steers for the
        // meeting point.
        Assert.InRange(offset.x, 0, 39);
        Assert.InRange(offset.y, 0, 39);
        Assert.Equal(ponto.transform, first.primaryTarget);

        // Keeps the closest approach over the whole voyage, since the ship may sail past the
        // point.
        float nearest = Distance(first, ponto);
        void Sail(int steps)
        {
            for (int i = 0; i < steps; i++)
            {
                Host.Run(0.2);
                nearest = System.Math.Min(nearest, Distance(first, ponto));
            }
        }
        // 99 steps of 0.2 s make 19.8 s with one ship, and 2 more make 20.2 s with a second, which
        // is the 20 s period.
        Sail(99);
        Assert.Equal(1, Count("Navio Inimigo"));
        Sail(2);
        Assert.Equal(2, Count("Navio Inimigo"));
        Sail(20);
        Assert.True(nearest < 15);
        // The clock reaches 24.2 + 16 = 40.2 s with a third ship, and 25 s later there are still
        // three: that is the limit.
        Host.Run(16);
        Assert.Equal(3, Count("Navio Inimigo"));
        Host.Run(25);
        Assert.Equal(3, Count("Navio Inimigo"));

        // Water at 100 sinks the first ship, and within 0.1 s a new one keeps the count at three.
        first.vida.quantidadeAgua = 100;
        Host.Run(0.1);
        Assert.True(first == null);
        Assert.Equal(3, Count("Navio Inimigo"));

        // After Desligar a sunk ship is not replaced, so 25 s later two remain.
        spawn.GetComponent<EnemieSpawn>().Desligar();
        Enemy.vida.quantidadeAgua = 100;
        Host.Run(25);
        Assert.Equal(2, Count("Navio Inimigo"));
    }

    // A ship abeam to port is hit by the left broadside: it repairs, then attacks (closes in and its
    // broadside holes the player's ship) or, full of water, flees until 55 away and sails on.
    [Fact]
    public void N14_a_hit_enemy_repairs_and_attacks_until_the_player_is_holed_or_full_of_water_flees_past_55()
    {
        // One run with no water, where the ship attacks, and one with 90, where it flees.
        foreach (var (agua, ataca) in new[] { (0f, true), (90f, false) })
        {
            Load();
            // Fire2 aims the left side and Fire3 loads it; 4.1 s covers the reload wait.
            Press("Fire2", 0.1);
            Press("Fire3", 4.1);
            InimigoBarco inimigo = Enemy;
            // 20 to the left at zero rotation puts the enemy abeam to port.
            inimigo.transform.position = Ship.transform.position + new Vector3(-20, 0);
            inimigo.transform.rotation = Quaternion.identity;
            inimigo.vida.quantidadeAgua = agua;
            Press("Fire1", 1);
            int furos = inimigo.vida.furos;
            Assert.True(furos > 0);
            Assert.Equal(ataca ? state.atacando : state.fugindo, inimigo.estado);
            Assert.Equal("0", GameObject.Find("Furos").GetComponent<Text>().text);

            Host.Run(4);
            // 4 s of repair removes up to 4 holes and never goes below zero.
            Assert.Equal(System.Math.Max(0, furos - 4), inimigo.vida.furos);
            Host.Run(5);
            if (ataca)
            {
                Assert.Equal(state.atacando, inimigo.estado);
                Assert.NotEqual("0", GameObject.Find("Furos").GetComponent<Text>().text);
            }
            else
            {
                Assert.True(Distance(inimigo, Ship) > 55);
                Assert.Equal(state.navegando, inimigo.estado);
            }
        }
    }

    [Fact]
    public void N15_creatures_spawn_by_depth_as_the_camera_comes_within_30_to_40_swim_turning_and_stop_after_a_collision()
    {
        Load();
        // No creature appears in the first 10 s, and between 10 and 12 s one or two sharks and up
        // to one whale do.
        Host.Run(10);
        Assert.Equal(0, Count("Tubarao") + Count("Baleia"));
        Host.Run(2);
        int sharks = Count("Tubarao"), whales = Count("Baleia");
        Assert.InRange(sharks, 1, 2);
        Assert.InRange(whales, 0, 1);
        GameObject tubarao = GameObject.Find("Tubarao");
        Vector3 p = tubarao.transform.position;

        // 12 s later the sharks are the same ones, while 2 or 3 more whales have come.
        Host.Run(12);
        Assert.Equal(sharks, Count("Tubarao"));
        Assert.InRange(Count("Baleia") - whales, 2, 3);
        Assert.True(Vector3.Distance(p, tubarao.transform.position) > 5);
        // The shark has swum more than 5 and has turned to a heading between 100 and 180 degrees.
        Assert.InRange(tubarao.transform.rotation.eulerAngles.z, 100, 179.9);

        // Moved onto the ship, the shark sets off the camera's "colidir" and then stays where it
        // is.
        tubarao.transform.position = Ship.transform.position;
        Host.Run(0.1);
        Assert.Equal("colidir", GameObject.Find("Main Camera").GetComponent<Animator>().state);
        p = tubarao.transform.position;
        Host.Run(2);
        Assert.Equal(p, tubarao.transform.position);
    }

    [Fact]
    public void FuzzyTeste_on_the_scene_curves_flees_a_ship_full_of_water_and_attacks_with_plenty_of_balls()
    {
        Load();
        Host.Frame();
        FuzzyTeste fuzzy = Enemy.GetComponent<FuzzyTeste>();
        // Three cases of the scene's curves: (95, 10) gives 0.5, (0, 10) gives 0.1 and (50, 0)
        // gives 0.5, each to 3 decimals.
        Assert.Equal(0.5f, fuzzy.whatShouldIDoNext(95, 10), 3);
        Assert.Equal(0.1f, fuzzy.whatShouldIDoNext(0, 10), 3);
        Assert.Equal(0.5f, fuzzy.whatShouldIDoNext(50, 0), 3);
        // Four rules fire, three attack and one waits.
        Assert.True(fuzzy.whatShouldIDoNext(30, 7) < 0.5f);
    }

    [Fact]
    public void An_enemy_that_loses_its_target_with_no_meeting_point_sails_for_the_origin_from_where_it_is()
    {
        Load();
        Host.Frame();
        InimigoBarco inimigo = Enemy;
        Vector3 at = inimigo.transform.position;
        // With both targets gone, one frame gives the ship a new target at the origin and it
        // barely moves.
        inimigo.convergTarget = null;
        inimigo.primaryTarget = null;
        Host.Frame();
        Assert.True(Vector3.Distance(at, inimigo.transform.position) < 1);
        Assert.Equal(Vector3.zero, inimigo.primaryTarget.position);
    }

    // The bow sensor rests on the target ship as both sail out of the zone: the obstacle is still there.
    [Fact]
    public void A_collision_sensor_stays_set_while_its_obstacle_overlaps_it()
    {
        Load();
        Host.Frame();
        InimigoBarco inimigo = Enemy;
        // Disabling the ship's own logic leaves only the sensors and the physics running.
        inimigo.enabled = false;
        Transform alvo = GameObject.Find("Navio Alvo").transform;
        Colisores proa = inimigo.sensoresColisao[InimigoBasico.COLISAO_DIRECIONAL].GetComponent<Colisores>();
        inimigo.transform.rotation = Quaternion.identity;
        // 6 below the target at zero rotation puts the bow sensor on the target's hull.
        inimigo.transform.position = alvo.position - new Vector3(0, 6);
        Host.Frame();
        Assert.True(proa.colidiu);
        alvo.position += new Vector3(30, 0);
        inimigo.transform.position += new Vector3(30, 0);
        Host.Frame();
        Assert.True(proa.colidiu);
    }

    [Fact]
    public void Atacar_aims_the_side_facing_the_target_and_approves_only_a_target_abeam()
    {
        Load();
        Host.Frame();
        InimigoBarco inimigo = Enemy;
        inimigo.transform.rotation = Quaternion.identity;
        Vector2 p = inimigo.transform.position;
        // A target 15 to the right is abeam and sets mirando, while one 15 to the left is abeam
        // and clears it.
        Assert.True(inimigo.Atacar(p + new Vector2(15, 1)));
        Assert.True(inimigo.mirando);
        Assert.True(inimigo.Atacar(p + new Vector2(-15, -1)));
        Assert.False(inimigo.mirando);
        // At (12, 10) the target is not abeam, so Atacar refuses; it is on the right, so mirando
        // is set.
        Assert.False(inimigo.Atacar(p + new Vector2(12, 10)));
        Assert.True(inimigo.mirando);
    }
}
