/*
 * Keeps the GameObject carrying this component alive across scene loads.
 */
using UnityEngine;

public class DonDestroy : MonoBehaviour
{

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }


}
