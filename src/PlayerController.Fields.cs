/*
 * Adds a private velocity vector to the partial PlayerController class.
 */
using UnityEngine;

public partial class PlayerController
{
    private Vector3 _velocity;
}
