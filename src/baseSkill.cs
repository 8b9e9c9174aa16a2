/*
 * Skill type with no state and an empty constructor.
 */
using UnityEngine;
using DG.Tweening;

class baseSkill
{
    public baseSkill()
    {
    }
}
