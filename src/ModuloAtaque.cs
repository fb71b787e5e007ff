/*
 * Tracks which throwable ammunition the ship uses. codigoPrefab indexes the list of throwable item
 * codes in the inventory. SetarPrefab copies the code at that index into codigoSelecionado and the
 * matching GameBoard.balas prefab into AtaqueSystem.tiroSelecionado. Mudar advances the index,
 * wrapping to 0 after the last code.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModuloAtaque : MonoBehaviour
{
    InventarioBasico invetario;
    AtaqueSystem ataque;

    public int codigoPrefab;
    public int codigoSelecionado;

    // Start is called before the first frame update
    void Start()
    {
        invetario = GetComponent<InventarioBasico>();
        ataque = GetComponent<AtaqueSystem>();

        SetarPrefab();
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing Q with throwables in stock only logs the first code.
        if (Input.GetKeyDown(KeyCode.Q) && invetario.Quantidade(ItemTipo.atiravel) > 0)
        {
            Debug.Log(invetario.BuscarCodigos(ItemTipo.atiravel)[0]);

        }
    }

    public void Mudar()
    {
        if ((codigoPrefab + 1) < invetario.BuscarCodigos(ItemTipo.atiravel).Count)
        {
            codigoPrefab++;
        }
        else
        {
            codigoPrefab = 0;
        }
        SetarPrefab();
    }

    void SetarPrefab()
    {
        List<int> aux = invetario.BuscarCodigos(ItemTipo.atiravel);

        // With no throwables, the previous selection stays in place.
        if (aux.Count > 0)
        {
            ataque.tiroSelecionado = GameBoard.instancia.balas[aux[codigoPrefab]];
            codigoSelecionado = aux[codigoPrefab];
        }
    }
}
