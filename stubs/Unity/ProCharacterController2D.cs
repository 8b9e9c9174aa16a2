// Stand-in for the project's 2D character controller plug-in (ProCharacterController2D): move() shifts the transform by the given delta.
using UnityEngine;

public class ProCharacterController2D : MonoBehaviour
{
    public void move(Vector3 deltaMovement)
    {
        transform.position += deltaMovement;
    }
}
