/*
 * From Start on, keeps this GameObject alive across scene loads.
 */
using UnityEngine;

public class BasicScript : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
