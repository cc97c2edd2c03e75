 /*
  * Value struct grouping a zoom name with three float settings; it is copied on assignment.
  */
 using UnityEngine;

public struct PixelCameraZoom
{
    public string zoomName;
    public float orthoSize;
    public float xExtension;
    public float yExtension;
}
