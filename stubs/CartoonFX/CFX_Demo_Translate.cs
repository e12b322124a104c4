// Stand-in for Cartoon FX's CFX_Demo_Translate (third-party demo script, global namespace): the game only looks the
// component up and switches it off, and no object here carries it, so only its type is needed.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour { }
