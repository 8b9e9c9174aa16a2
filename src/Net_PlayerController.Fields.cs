/*
 * Adds a private velocity vector to the partial Net_PlayerController class.
 */
using UnityEngine;

public partial class Net_PlayerController
{
    Vector3 _velocity;
}
