// Stand-in for MeshShadowReceiver of the "Fast Shadow Receiver" package (FastShadowReceiver namespace): a plain component, nothing is received or drawn. Own code.
using UnityEngine;

namespace FastShadowReceiver
{
    public class MeshShadowReceiver : MonoBehaviour
    {
    }
}
