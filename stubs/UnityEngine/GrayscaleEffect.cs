// Stand-in for GrayscaleEffect, the camera's grey image effect (a renderer part): a component that
// is enabled or not.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
