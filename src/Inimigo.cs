/*
 * Abstract enemy ship that adds follow, flee, attack and dodge hooks to Barco.
 */
using UnityEngine;

public abstract class Inimigo : Barco
{
    public abstract void Seguir();

    public abstract void Fugir();

    public abstract bool Atacar(Vector2 auxTarget);

    public abstract bool Desviar();
    
}
