// Stand-in for the Cartoon FX demo script CFX_Demo_Translate: the scripts only switch it off, so
// it is a bare behaviour here. Not the plug-in's code.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
}
