/// <summary>
/// Inventory entry with a type, a code and a serial number, numeragem, counting up from 1 across
/// all items.
/// </summary>
public class Item 
{
    public ItemTipo tipagem;
    public int numeragem;
    public int codigo;
    private static int contagem;

    public Item(ItemTipo tipagem, int code)
    {
        contagem++;
        this.numeragem = contagem;
        this.tipagem = tipagem;
        this.codigo = code;

    }
}
