// Stand-in for the Cartoon FX demo script CFX_Demo_Translate: moves its object along direction at
// speed units a second while enabled. Not the plug-in's code.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public float speed = 1f;
    public Vector3 direction = Vector3.up;

    void Update()
    {
        transform.Translate(direction * speed * Time.deltaTime);
    }
}
