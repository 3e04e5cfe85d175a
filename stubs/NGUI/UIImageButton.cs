// Stand-in for the NGUI plug-in's UIImageButton: only the type (its sprite swaps are visual and not rebuilt).
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
