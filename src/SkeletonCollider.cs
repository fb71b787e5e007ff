using System.Collections.Generic;
using UnityEngine;
///<summary>
///Uma classe generica(e talvez brega) para poder simular
///a distancia entre dois pontos, e verificar se há colizão.

///com a distancia e se há ou não colizão, será verificado
///a melhor maneira do objeto se desviar do objeto, para alcançar
///o objetivo
/// </summary>
public class SkeletonCollider : MonoBehaviour {

    /// <summary>
    /// Ghost object that runs ahead of the skeleton to test a route before the real body moves.
    /// </summary>
    public Skeleton ske;
    public GameObject quick;
    Move move;
    private Rigidbody2D rd;
    private float quickValue;
    /// <summary>
    /// <para>Objetivo a ser encontrado</para>
    /// <para>uma copia do objetivo a ser seguido; caso o objetivo marcado for empurrado, o tracejado nao sera alterado;</para>
    /// <para>excessoes.</para>
    /// <para>Velocidade de movimento</para>
    /// <para>x, y de posições obrigatorios</para>
    /// <para>variaveis de controle de ifs</para>
    /// <para>Array contendo o tracejado da rota a ser seguida ate o objetivo.</para>
    /// </summary>
    public Vector3 objectiveToFind;
    public Vector3 nowGoing;
    public string exception;
    private float movingSpeed;
    private float x, y;
    public bool startedWalk, ready, objectiveFound, finish;
    private bool justGoing;
    private int triedTimes, qqVerify;
    public List<Vector2> subObjectiveToFind = new List<Vector2>();
    private Vector2 saveTestDirection = Vector2.zero;
    void Start() {
        objectiveToFind = Vector3.zero;
        move = GetComponent<Move>();
        movingSpeed = 20;
        y = 0;
        x = 0;
        startedWalk = false;
        objectiveFound = false;
        finish = false;
        justGoing = false;
        ready = false;
        qqVerify = 0;
        triedTimes = 0;
    }

    /// <summary>
    /// Metodo de simulaçaõ de movimentação veridicar controle de direction
    /// </summary>
    void FixedUpdate() {
        
        if(startedWalk == true) {
            MovingTobjective();
        }
        if(justGoing == true) {
            MovingTobjective(nowGoing);
        }
    }

    /// <summary>
    /// Hits on anything but "Player" or "Cool" count as blocked. The first hit starts detours, the
    /// triedTimes==1 hit tries the other side, and the triedTimes==2 hit gives up and reports
    /// "error route not found".
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision) {
        if(!collision.CompareTag("Player") && !collision.CompareTag("Cool")) {
            if(triedTimes == 1) {
                Recalculating(saveTestDirection);
            }else if(triedTimes == 2) {
                // Reset to the skeleton and clear all route state so the next SetObjective starts
                // fresh.
                transform.position = ske.transform.position;
                triedTimes = 0;
                objectiveToFind = Vector3.zero;
                startedWalk = false;
                objectiveFound = false;
                finish = false;
                justGoing = false;
                subObjectiveToFind.Clear();
                exception = "error route not found";
            } else {
                Recalculating();
            }
            startedWalk = false;
            objectiveFound = false;
        } else {
            Debug.Log("shuriul");
            // Touching the player or a "Cool" object counts as reaching the goal.
            objectiveFound = true;
        }
    }

    /// <summary>
    /// Set a objetyive to find.
    /// </summary>
    public void SetObjective(Vector3 objective) {
        objectiveToFind =  objective;
    }

    /// <summary>
    /// Metodo para reenviar a posição do monstro na cena.
    /// </summary>
    public bool SimulatingRoute() {
        // finish latches so the walk starts once per route. It is only cleared on give-up, so
        // later calls just report objectiveFound.
        if(finish == false) {
            transform.position = ske.transform.position;
            StartWalking();
            finish = true;
        }
        return objectiveFound;
    }

    /// <summary>
    /// faz recalculo da rota caso um objeto intercepte o simulador enquanto, tenta recalcular a rota partindo da direção contario da
    /// ultima rota has haver mudado.
    /// </summary>

    public void Recalculating() {
        // volta um pouco ao ponto de partida e finaliza o mandamento
        Vector3 awayDirection = move.lastDirection;
        // First hit: back off one step against the last facing and record that point as the first
        // waypoint.
        if (subObjectiveToFind.Count < 1) {
            Debug.Log("before: " + transform.position + "move: " + move.lastDirection);
            transform.position += new Vector3(awayDirection.x * -1, awayDirection.y * -1,0);
            Debug.Log("after: " + transform.position);
            subObjectiveToFind.Add(transform.position);
        }
        /*
            Da 2 comandos para tentar desviar do objeto se possivel, caso nao encerra a rota e começa 
            a recalcular a rota por outro ponto de vista
        */
        if (subObjectiveToFind.Count <= 1) {
            // qqVerify counts calls; straight-line facing picks a random side at once, and
            // diagonals probe x then y across the next calls.
            qqVerify++;
            quick.GetComponent<Transform>().position = ske.transform.position;
            Vector2 direction = Vector2.zero;
            if (awayDirection.y == 0) {
                direction.y = BinaryRequest(-1,1);
                
            } else if (awayDirection.x == 0) {
                 direction.x = BinaryRequest(-1, 1);
            }

            else if (qqVerify == 1) {
                 // Starts an x-axis probe; its distance is read on the next call, after the probe
                 // has hit something and called back.
                 QuickVerify(new Vector3(awayDirection.x, 0, 0));
               
            } else if (qqVerify == 2) {
                x = quick.GetComponent<QuickVerify>().distance;
                Debug.Log("x" + x);
                QuickVerify(new Vector3(0, awayDirection.y, 0));
                
            } else if (qqVerify == 3) {
                y = quick.GetComponent<QuickVerify>().distance;
                Debug.Log("y" + y);
                saveTestDirection = direction;
                Debug.Log("entrou");
                // Detours across the axis with less free space; equal distances detour along x.
                if (x > y) {
                    Debug.Log("xxxxxxxx");
                    direction.y = BinaryRequest(-1, 1);
                } else { 
                    Debug.Log("yyyyyyyy");
                    direction.x = BinaryRequest(-1, 1); 
                }

                if (Vector2.zero != direction) {
                    Debug.Log("ueeeeeeeeee");
                    saveTestDirection = direction;
                    ready = true;
                    qqVerify = 0;
                    Vector2 local = Vector2.zero;
                    if(saveTestDirection.x != 0) {
                        // Detour point 1.5 units along the chosen side and 1 unit along the other
                        // axis in the same sign. Example: from (0,0) with x=1 it is (1.5,1).
                        local = new Vector2(transform.position.x + saveTestDirection.x * 1.5f, transform.position.y + saveTestDirection.x);
                    } else if(saveTestDirection.y != 0) {
                        local = new Vector2(transform.position.x + saveTestDirection.y, transform.position.y + (saveTestDirection.y * 1.5f));
                    }
                    Going(local);
                }
            }
        } else if (ready == true) {
            Debug.Log("before: " + transform.position + "move: " + move.lastDirection);
            // Later hits: step back from the detour and try the same side again from there.
            transform.position += new Vector3(saveTestDirection.x * -1, saveTestDirection.y * -1, 0);
            Debug.Log("after: " + transform.position);
            subObjectiveToFind.Add(transform.position);

            /*caso a rota deseja ser recalculada ira se jogar dialeticamente na busca da criaturinha */
            Debug.Log("going to" + saveTestDirection);
            Vector2 going = Vector2.zero;
            if (saveTestDirection.x != 0) {
                going = new Vector2(transform.position.x + saveTestDirection.x * 1.5f, transform.position.y + saveTestDirection.x);
            } else if (saveTestDirection.y != 0) {
                going = new Vector2(transform.position.x + saveTestDirection.y, transform.position.y + (saveTestDirection.y * 1.5f));
            }
            Going(going);

        }
        

    }
    /*
    caso tenha um objeto verificar se não fica sem rota e caso seja falso, fazer uma verifcação contraria ao desviar do objeto
    */
    private void Recalculating(Vector2 otherSide)
    {
        // volta um pouco ao ponto de partida e finaliza o mandamento

        Debug.Log("before: " + transform.position + "move: " + move.lastDirection);
        transform.position += new Vector3(saveTestDirection.x * -1, saveTestDirection.y * -1, 0);
        Debug.Log("after: " + transform.position);
        subObjectiveToFind.Add(transform.position);
        /*caso a rota deseja ser recalculada ira se jogar dialeticamente na busca da criaturinha */
        
        Debug.Log("going to" + saveTestDirection);
        Vector2 going = Vector2.zero;
        if (saveTestDirection.x != 0)
        {
            // Mirror of the detour: keeps the side step but flips the cross-axis offset to test
            // the opposite way round.
            going = new Vector2(transform.position.x + otherSide.x * 1.5f, transform.position.y - saveTestDirection.x);
        }
        else if (saveTestDirection.y != 0)
        {
            going = new Vector2(transform.position.x - saveTestDirection.y, transform.position.y + otherSide.y * 1.5f);
        }
        Going(going);

    }

    /// <summary>
    /// Metodo para verificar a distancia entre dois ojetos
    /// </summary>


    float QuickVerify(Vector3 transEnter) {
        Debug.Log("foi: " + transEnter);
        quick.GetComponent<QuickVerify>().Settings(20, transEnter, this.gameObject);
        Debug.Log("asdjaiosd" + qqVerify);
        // Returns the previous probe's distance; the new one has not run yet.
        return quick.GetComponent<QuickVerify>().distance;
    }

    /// <summary>
    /// 1/2 de changes caso o valor seja 0 retorna parametro zero, caso seja 1 retorna a segunbda
    /// </summary>
    int BinaryRequest(int zero, int one) {
        if (Random.Range(0, 2) == 0)
        {
            return zero;
        }
        else
        {
            return one;
        }

    }

    /// <summary>
    /// Queues a waypoint and makes FixedUpdate head for it instead of the goal.
    /// </summary>
    void Going(Vector2 waypoint) {
        justGoing = true;
        nowGoing = waypoint;
        subObjectiveToFind.Add(waypoint);
    }

    /// <summary>
    /// Metodo para saber a direção para determinada posição
    /// </summary>

    void MovingTobjective(Vector2 waypoint) {
        
        Vector2 localC = Vector2.zero;
        if(waypoint.x >= transform.position.x) {
            localC.x = 1;
        } else {
            localC.x = -1;
        }

        if(waypoint.y >= transform.position.y) {
            localC.y = 1;
        } else {
            localC.y = -1;
        }
        // Moves at 20 until within 0.5, then resumes toward the main objective.
        if(Vector2.Distance(transform.position, waypoint) >= 0.5) {
            move.Moving(this.gameObject, movingSpeed, localC.x, localC.y);
        } else {
            // At 20 or more waypoints the detour is cut back to two entries, the ghost restarts
            // from entry 1, and the attempt count goes up.
            if(subObjectiveToFind.Count >= 20) {
                justGoing = false;
                startedWalk = true;
                Debug.Log("vinte");
                for(int i = subObjectiveToFind.Count -1; i > 1; i--)
                {          
                    subObjectiveToFind.RemoveAt(i);
                }
                transform.position = subObjectiveToFind[1];
                triedTimes++;
            } else {
                Debug.Log("Achou " + waypoint);
                justGoing = false;
                startedWalk = true;
            }
        }
    }

    /// <summary>
    /// Metodo para saber a direção para o objetivo, chamado na simulaçaõ;
    /// </summary>

    void MovingTobjective() {
        Vector2 localC = Vector2.zero;
        if(objectiveToFind.x >= transform.position.x) {
            localC.x = 1;
        } else {
            localC.x = -1;
        }

        if(objectiveToFind.y >= transform.position.y) {
            localC.y = 1;
        } else {
            localC.y = -1;
        }
        
        if(Vector2.Distance(transform.position, objectiveToFind) >= 0.5) {
            move.Moving(this.gameObject, movingSpeed, localC.x, localC.y);
        } else {
            // Goal reached: flag success and snap the ghost back to the skeleton for the next run.
            objectiveFound = true;
            transform.position = ske.transform.position;
        }
    }

    /// <summary>
    /// Flips startedWalk, so calling it while already walking stops the simulation.
    /// </summary>
    void StartWalking() {
        if(startedWalk == true) {
            startedWalk = false;
        } else {
            startedWalk = true;
        }
    }
}
