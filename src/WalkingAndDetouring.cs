/*
 * Drives a wandering enemy on objectin through its Move, Cactus and Animator components. It
 * alternates between walking in one of eight random directions, which drains stamina, and resting
 * idle to refill it. Each rest rolls a stamina target of 5 to 9, and walking resumes once stamina
 * reaches it, so a walk lasts about that many seconds. Contact with anything not tagged Cool
 * requests a new direction, either on entry or after one second of overlap.
 */
using UnityEngine;

public class WalkingAndDetouring : MonoBehaviour
{
    private Transform tf;
    private Animator anim;
    private Move move;
    private Cactus cactus;

    private Vector3 moveTo;
    private Vector3 lastMoveTo;

    public float stamina;

    private float direction;
    private float aProblem;
    private float loaded;

    private bool needChange;
    private bool going;

    public GameObject objectin;
    public bool isTired;
    private float speed;

    // Start is called before the first frame update
    void Start()
    {
        tf = objectin.GetComponent<Transform>();
        anim = objectin.GetComponent<Animator>();
        move = objectin.GetComponent<Move>();
        cactus = objectin.GetComponent<Cactus>();
        speed = cactus.movemantSpeed;

        going = true;
        needChange = true;
        aProblem = 0;

        // Starts tired with zero stamina, so the first frames rest and roll loaded before any
        // walk.
        isTired = true;
        stamina = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (going)
        {
            Moving();
        }
    }

    private void Moving()
    {
        // Tired at 0 or below and rested only at loaded or above; between those, the previous
        // state holds.
        if (stamina <= 0)
        {
            isTired = true;
        }
        else if (stamina >= loaded)
        {
            isTired = false;
        }

        // A pending direction change is made only while rested, and no movement happens that
        // frame.
        if (needChange && !isTired)
        {
            ChangeMove();
        }
        else
        {
            if (!isTired)
            {
                cactus.SetCurrentState(EnemyState.search);

                // Each walking frame spends its frame time from stamina.
                stamina -= Time.deltaTime;
                move.Moving(objectin, speed, moveTo.x, moveTo.y);
            }
            else
            {
                LoadStamina();
            }
        }
    }

    private void ChangeMove()
    {
        // Integer Random.Range excludes the upper bound, so this yields 0 to 7.
        direction = Random.Range(0, 8);
        moveTo = Vector3.zero;

        switch (direction)
        {
            case 0:
                moveTo = Vector3.down;
                break;

            case 1:
                moveTo = Vector3.right;
                break;

            case 2:
                moveTo = Vector3.up;
                break;

            case 3:
                moveTo = Vector3.left;
                break;

            case 4:
                moveTo = new Vector3(1, 1, 0);
                break;

            case 5:
                moveTo = new Vector3(-1, -1, 0);
                break;

            case 6:
                moveTo = new Vector3(-1, 1, 0);
                break;

            case 7:
                moveTo = new Vector3(1, -1, 0);
                break;

            default:
                moveTo = Vector3.zero;
                break;
        }

        //SE ESTIVER DIFERENTE AI PORRA doidao
        needChange = false;
        // A roll that repeats a nonzero axis of the last one is rerolled next frame. After (1,1),
        // right (1,0) repeats x and is rerolled, while left (-1,0) is kept. lastMoveTo is updated
        // even for a rejected roll, so the next roll is compared with it.
        if(moveTo.x != 0 && moveTo.x == lastMoveTo.x)
        {
            needChange = true;
        }
        if(moveTo.y != 0 && moveTo.y == lastMoveTo.y)
        {
            needChange = true;
        }
        lastMoveTo = moveTo;

        //VIRA AI PAI DE DEUS
        cactus.GetComponent<Move>().lastDirection = moveTo;

        SetAnimFloat(moveTo);
    }
    /// <summary>
    /// apenas seta a funcao que jah esta no move para a animacao seguir a direcao que o objeto esta virado para
    /// </summary>
    /// <param name="setfloat"></param>
    void SetAnimFloat(Vector2 setfloat)
    {

        // Diagonals animate as plain right (4 up-right, 7 down-right) or plain left (5, 6), since
        // setfloat is replaced with a horizontal vector.
        if (direction == 4 || direction == 7)
        {
            setfloat = Vector2.right;
        }
        else if (direction == 5 || direction == 6)
        {
            setfloat = Vector2.left;
        }

        anim.SetFloat("moveX", setfloat.x);
        anim.SetFloat("moveY", setfloat.y);
    }

    private void LoadStamina()
    {
        cactus.SetCurrentState(EnemyState.idle);
        // A new target is rolled on each rest frame while stamina is still at or below zero.
        if (stamina <= 0)
        {
            loaded = Random.Range(5, 10);
        }
        // Refilling goes on while stamina is at most loaded, so it ends just past it, which Moving
        // then reads as rested.
        if (loaded >= stamina)
        {
            stamina += Time.deltaTime;
        }
    }
    public void Settin(bool set)
    {
        // While going is false, Update does nothing and wandering pauses.
        going = set;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Entering any trigger resets the overlap timer.
        aProblem = 0;

        if(other.tag != "Cool")
        {
            cactus.SetCurrentState(EnemyState.idle);
            needChange = true;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // This runs once per overlapping collider, so the timer grows faster when several
        // colliders overlap.
        aProblem += Time.deltaTime;

        if (collision.tag != "Cool" && needChange == false)
        {
            if(aProblem >= 1)
            {
                cactus.SetCurrentState(EnemyState.idle);
                needChange = true;
                aProblem = 0;
            }
        }
    }
}
