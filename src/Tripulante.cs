/// <summary>
/// Crew member whose ocupacao holds a TripulacaoSystem job code, starting free.
/// </summary>
public class Tripulante 
{
    public int ocupacao;
    public Tripulante()
    {
        ocupacao = TripulacaoSystem.TRABALHO_NENHUM;
    }
}
