using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns enemy ships every 20 seconds until limite of them are alive, each heading for
/// pontoConvergencia.
/// </summary>
public class EnemieSpawn : MonoBehaviour
{
    public List<GameObject> inimigos = new List<GameObject>();
    private List<GameObject> inimigosAtivos = new List<GameObject>();

    public bool estaAtivo;

    public Transform pontoConvergencia;


    public int limite = 3;
    

    // Update is called once per frame
    void Update()
    {
        if (estaAtivo)
        {
            Ativar();
        }
    }

    void Ativar()
    {
        AtualizarInimigos();
        // Spawnar clears estaAtivo at once, so only one spawn loop starts until it sets estaAtivo
        // again at its end.
        StartCoroutine(Spawnar());
    }


    public void Desligar()
    {
        inimigosAtivos = new List<GameObject>();
        estaAtivo = false;
        StopAllCoroutines();
    }

    void AtualizarInimigos()
    {
        for (int i = 0; i < inimigosAtivos.Count; i++)
        {
            if (inimigosAtivos[i] == null)
            {   
                // Destroyed ships read as null; stepping i back keeps the next element from being
                // skipped after RemoveAt.
                inimigosAtivos.RemoveAt(i);
                i--;
            }
        }
    }

    IEnumerator Spawnar()
    {
        estaAtivo = false;
        // The count is checked after each wait, once the destroyed ships are dropped.
        while (inimigosAtivos.Count < limite)
        {
            InstanciarAletoriamente();
            yield return new WaitForSeconds(20);
            AtualizarInimigos();
        }
        estaAtivo = true;
    }

    void InstanciarAletoriamente()
    {
        int index = Random.Range(0, inimigos.Count);
        // Spawn point is offset by 0 to 39 units on each axis, upward and to the right only.
        GameObject inimigo = Instantiate(inimigos[index],new Vector2(this.transform.position.x + Random.Range(0, 40), 
            this.transform.position.y + Random.Range(0, 40)), Quaternion.identity);

        // Each enemy prefab must carry an InimigoBarco.
        inimigo.GetComponent<InimigoBarco>().convergTarget = pontoConvergencia;
        inimigo.GetComponent<InimigoBarco>().primaryTarget = pontoConvergencia;

        inimigosAtivos.Add(inimigo);

    }
}
