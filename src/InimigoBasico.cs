/*
 * Steers an enemy ship with child sensor objects. Direction sensors pick a heading toward or away
 * from target, collision sensors allow or block each turn, and shot sensors decide which broadside
 * faces a point and whether it lines up. Every choice ends in RetornarManejo, which turns a sensor
 * index into a call to the inherited ManejarTimao. The sensor lists are indexed by the constants
 * below: three direction sensors, three collision sensors, two auxiliary collision sensors and six
 * shot sensors.
 */
using UnityEngine;

public class InimigoBasico : Inimigo
{
    /// <summary>
    /// Direction and collision indices share the values 0 to 2, so a direction index is passed
    /// straight to RetornarManejo as a collision index.
    /// </summary>
    public const int DIRECAO_ESQUERDA = 0;
    public const int DIRECAO_CENTRO   = 1;
    public const int DIRECAO_DIREITA  = 2;

    public const int COLISAO_ESQUERDA  = 0;
    public const int COLISAO_DIRECIONAL = 1;
    public const int COLISAO_DIREITA   = 2;

    public const int COLISAO_AUXILIAR_DIREITA  = 0;
    public const int COLISAO_AUXILIAR_ESQUERDA = 1;

    public const int COLISAO_TIRO_CENTRO_DIREITA  = 0;
    public const int COLISAO_TIRO_CENTRO_ESQUERDA = 1;

    public const int COLISAO_TIRO_AUXILIAR_DIREITA_CIMA   = 2;
    public const int COLISAO_TIRO_AUXILIAR_DIREITA_BAIXO  = 3;
    public const int COLISAO_TIRO_AUXILIAR_ESQUERDA_CIMA  = 4;
    public const int COLISAO_TIRO_AUXILIAR_ESQUERDA_BAIXO = 5;

    public System.Collections.Generic.List<GameObject> sensoresDirecao = new System.Collections.Generic.List<GameObject>();
    public System.Collections.Generic.List<GameObject> sensoresColisao = new System.Collections.Generic.List<GameObject>();
    public System.Collections.Generic.List<GameObject> sensoresColisaoAuxiliares = new System.Collections.Generic.List<GameObject>();
    public System.Collections.Generic.List<GameObject> sensoresTiro = new System.Collections.Generic.List<GameObject>();
    /// <summary>
    /// Point the ship follows or flees, set through setTarget.
    /// </summary>
    public Vector2 target;

    public override void Seguir()
    {
        // Starts from the centre sensor and uses strict less-than, so a tie keeps going straight.
        // Example: distances left 9, centre 10, right 12 pick left.
        int direcao = DIRECAO_CENTRO;
        float distancia = Vector2.Distance(target, sensoresDirecao[DIRECAO_CENTRO].transform.position);
        for(int x=0; x < sensoresDirecao.Count; x++)
        {
            float calculada = Vector2.Distance(target, sensoresDirecao[x].transform.position);
            if(calculada < distancia)
            {
                direcao = x;
                distancia = calculada;
            }
        }
        RetornarManejo(direcao);
    }

    public override bool Desviar()
    {
        bool desviou = false;
        Debug.Log("IREMOS DESVIAR");
        // Each side needs both its main and its auxiliary sensor clear. When both sides are clear,
        // both calls run and the left one, made last, is the final steering input.
        if(!sensoresColisao[COLISAO_DIREITA].GetComponent<Colisores>().colidiu && !sensoresColisaoAuxiliares[COLISAO_AUXILIAR_DIREITA].GetComponent<Colisores>().colidiu)
        {
            RetornarManejo(DIRECAO_DIREITA);
        }
        if(!sensoresColisao[COLISAO_ESQUERDA].GetComponent<Colisores>().colidiu && !sensoresColisaoAuxiliares[COLISAO_AUXILIAR_ESQUERDA].GetComponent<Colisores>().colidiu)
        {
            RetornarManejo(DIRECAO_ESQUERDA);
        }
        return desviou;
    }

    public int RetornarManejo(int id)
    {
        // A blocked sensor makes the call do nothing, which leaves the previous steering in place;
        // the return value is always 0.
        if(!sensoresColisao[id].GetComponent<Colisores>().colidiu)
        {
            switch(id)
            {
                case COLISAO_ESQUERDA:
                        ManejarTimao(MovimentosBasicos.MOVIMENTO_ESQUERDA);
                        break;
                case COLISAO_DIRECIONAL:
                        ManejarTimao(MovimentosBasicos.MOVIMENTO_CENTRO);
                        break;
                case COLISAO_DIREITA:
                        ManejarTimao(MovimentosBasicos.MOVIMENTO_DIREITA);
                        break;
            }
        }
        return 0;
    }

    public Vector2 PosicionarAtaque(Vector2 target)
    {
        // Example: a target at (100, 50) gives (116, 37).
        return new Vector2(target.x+16, target.y-13);
    }

    public void setTarget(Vector2 posicao)
    {
        target = posicao;
    }

    public override void Fugir()
    {
        // Mirror of Seguir: the sensor farthest from target wins, so the ship turns away; ties
        // keep the centre.
        int direcao = DIRECAO_CENTRO;
        float distancia = Vector2.Distance(target, sensoresDirecao[DIRECAO_CENTRO].transform.position);
        for(int x=0; x < sensoresDirecao.Count; x++)
        {
            float calculada = Vector2.Distance(target, sensoresDirecao[x].transform.position);
            if(calculada > distancia)
            {
                direcao = x;
                distancia = calculada;
            }
        }
        RetornarManejo(direcao);
    }

    public override bool Atacar(Vector2 auxTarget)
    {
        float distancia = Vector2.Distance(auxTarget, sensoresTiro[COLISAO_TIRO_CENTRO_DIREITA].transform.position);
        
        //verificar posição de ataque
        int dteste = 0;
        float testar = 0;
        for(int x=0; x<=COLISAO_TIRO_CENTRO_ESQUERDA;x++)
        {
            testar = Vector2.Distance(auxTarget, sensoresTiro[x].transform.position);
            // Less-or-equal lets the left centre sensor win a tie with the right one.
            if (testar <= distancia)
            {
                dteste = x;
                distancia = testar;
            }
        }
        //calculando se esta virado de um lado ou de outro
        int direcaoAT = dteste==COLISAO_TIRO_CENTRO_DIREITA? COLISAO_DIREITA : COLISAO_ESQUERDA;
        // The nearer centre shot sensor picks the side: right centre maps to COLISAO_DIREITA,
        // anything else to COLISAO_ESQUERDA. The ship steers that way only if that collision
        // sensor is clear.
        RetornarManejo(direcaoAT);
        // mirando is true when the right side faces the target and false for the left.
        if(direcaoAT==COLISAO_DIREITA)
        {
            mirando = true;
        }else
        {
            mirando = false;
        }

        // Lowers distancia to any auxiliary shot sensor that is strictly closer than the chosen
        // centre sensor.
        for(int y=COLISAO_TIRO_AUXILIAR_DIREITA_CIMA; y <= COLISAO_TIRO_AUXILIAR_ESQUERDA_BAIXO; y++)
        {
            testar = Vector2.Distance(auxTarget, sensoresTiro[y].transform.position);
            if(testar < distancia)
            {
                distancia = testar;
            }
        }
        // Because distancia can only have dropped, this is true only when no auxiliary sensor is
        // closer to auxTarget than the nearer centre sensor.
        for(int x=0; x<=COLISAO_TIRO_CENTRO_ESQUERDA;x++)
        {
            if(distancia >= Vector2.Distance(auxTarget, sensoresTiro[x].transform.position))
            {
                return true;
            }
        }
        return false;
    }

}
