/*
 * NPC type with no state and an empty constructor.
 */
using UnityEngine;
using DG.Tweening;

class baseNpc
{
    public baseNpc()
    {
    }
}
