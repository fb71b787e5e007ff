/*
 * Four enums list item kinds plus enemy, player and other state values.
 */
using UnityEngine;

public enum ItemTipo {

    consumivel, liquido, atiravel, conserto
}

public enum EnemyState
{
    search, attack, idle, dying, moving
}

public enum PlayerState
{
    walk, attack, load, dead, interact
}

public enum state {
    navegando, fugindo, perseguindo, atacando
}
