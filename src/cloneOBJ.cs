/*
 * Spawns one copy of part at this object's position and rotation on start.
 */
using UnityEngine;

public class cloneOBJ : MonoBehaviour
{
    public GameObject part;
    void Start()
    {
        GameObject.Instantiate(part, transform.position, transform.rotation);
    }

    void Update()
    {
    }
}
