// Stand-in for the ScreenOverlay image effect of Unity's Standard Assets (outside code, not this project's):
// it only holds the texture laid over the screen.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ScreenOverlay : MonoBehaviour
    {
        public Texture texture;
    }
}
