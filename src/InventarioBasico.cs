/*
 * Holds the ship's items as a flat list of Item objects, one entry per unit, and answers counts,
 * lookups and removals by type or by numeric code. Capacity is limited per type, not per code, and
 * Awake fills the list with starting stock.
 */
using UnityEngine;

public class InventarioBasico : MonoBehaviour
{
    public System.Collections.Generic.List<Item> itens = new System.Collections.Generic.List<Item>();
    /// <summary>
    /// Maximum number of items of one ItemTipo; codes that share a type also share this limit.
    /// </summary>
    public int limite = 10;
    public const int MADEIRA_CODIGO = 3;
    public const int RUM_CODIGO = 4;
    public const int COMIDA_CODIGO = 5;

    public int Quantidade(ItemTipo tipo)
    {
        int quantidade = 0;
        for(int x = 0; x < itens.Count; x++)
        {
            quantidade += itens[x].tipagem == tipo? 1 : 0;
        }
        return quantidade;
    }

    public int Quantidade(int codigo)
    {
        int quantidade = 0;
        for(int x = 0; x < itens.Count; x++)
        {
            quantidade += itens[x].codigo == codigo? 1 : 0;
        }
        return quantidade;
    }

    public  bool HaEspaco(ItemTipo tipo)
    {
        return Quantidade(tipo)<limite;
    }

    /// <summary>
    /// Refused when the type is full; the new Item takes the next global serial number.
    /// </summary>
    public bool AddItem(ItemTipo tipo, int code)
    {
        if(HaEspaco(tipo))
        {
            Item novoItem = new Item(tipo, code);
            itens.Add(novoItem);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first item with the code, or null when none matches.
    /// </summary>
    public Item BuscarItem(int codigo)
    {
        for(int x= 0; x < itens.Count; x++)
        {
            if(itens[x].codigo == codigo)
            {
                return itens[x];
            }
        }
        return null;
    }

    /// <summary>
    /// Removes one unit, the first match.
    /// </summary>
    public bool DeletarItem(int codigo)
    {
        Item removivel = BuscarItem(codigo);
        if(removivel!=null)
        {
            itens.Remove(removivel);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each code appears once, in order of first appearance.
    /// </summary>
    public System.Collections.Generic.List<int> BuscarCodigos(ItemTipo tipo)
    {
        System.Collections.Generic.List<int> listagem = new System.Collections.Generic.List<int>();
        for(int x =0; x<itens.Count; x++)
        {
            if(itens[x].tipagem == tipo && !listagem.Contains(itens[x].codigo))
            {
                listagem.Add(itens[x].codigo);
            }
        }
      return listagem;  
    }

    void Awake()
    {
        // The cap of ten per type stops each AddItem after ten units. Starting empty, the loop
        // ends with ten bullets, ten wood, ten rum and ten food, and the other forty rounds change
        // nothing.
        for(int x=0; x<50;x++)
        {
            AddItem(ItemTipo.atiravel, Balas.BALA_CODIGO);
            AddItem(ItemTipo.conserto, MADEIRA_CODIGO);
            AddItem(ItemTipo.liquido, RUM_CODIGO);
            AddItem(ItemTipo.consumivel, COMIDA_CODIGO);
        }
  
    }
}
